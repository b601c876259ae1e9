/*
 * Code-behind for a WPF window whose constructor only loads the layout defined in its XAML.
 */
using System.Windows;

namespace Oxyfuel.Views.PresetLibraryWindow
{
    /// <summary>
    /// Interaction logic for chPresetApplyForEachWindow.xaml
    /// </summary>
    public partial class chPresetApplyForEachWindow : Window
    {
        public chPresetApplyForEachWindow()
        {
            // Builds the window from its XAML; without this call the window opens empty.
            InitializeComponent();
        }
    }
}
