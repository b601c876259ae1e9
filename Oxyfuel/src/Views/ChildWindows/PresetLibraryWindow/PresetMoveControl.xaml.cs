/*
 * WPF user control whose content comes entirely from its XAML markup.
 */
namespace Oxyfuel.Views.ChildWindows.PresetLibraryWindow
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Animation;

    public partial class PresetMoveControl : UserControl
    {
        public PresetMoveControl()
        {
            // Builds the element tree declared in the XAML for this instance.
            InitializeComponent();
        }
    }
}
