/*
 * Code-behind for a WPF user control with no logic beyond its XAML.
 */
namespace Oxyfuel.Views.ChildWindows.PresetLibraryWindow
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Animation;

    public partial class PresetParametersControl : UserControl
    {
        public PresetParametersControl()
        {
            // Named XAML elements stay unset until this call completes.
            InitializeComponent();
        }
    }
}
