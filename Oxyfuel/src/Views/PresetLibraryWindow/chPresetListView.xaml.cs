using System.Windows.Controls;

namespace Oxyfuel.Views.PresetLibraryWindow
{
    /// <summary>
    /// Interaction logic for chPresetListView.xaml
    /// </summary>
    public partial class chPresetListView : UserControl
    {
        public chPresetListView()
        {
            // Loads the list and move buttons; LbPresetsList stays null until this runs.
            InitializeComponent();
        }
    }
}
