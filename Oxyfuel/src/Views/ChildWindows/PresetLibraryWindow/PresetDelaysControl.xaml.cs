/*
 * Code-behind for a WPF user control; its constructor only builds the visual content declared in
 * the paired XAML.
 */
namespace Oxyfuel.Views.ChildWindows.PresetLibraryWindow
{
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Controls;
    using System.Windows.Markup;

    /// <summary>
    /// Interaction logic for PresetDelaysControl.xaml
    /// </summary>
    public partial class PresetDelaysControl : System.Windows.Controls.UserControl {
        public PresetDelaysControl() {
            // Loads the XAML markup and connects named elements; without this call the control
            // renders empty.
            this.InitializeComponent();
        }
    }
}
