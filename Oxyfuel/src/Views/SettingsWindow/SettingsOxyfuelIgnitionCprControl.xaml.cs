/*
 * Code-behind for a WPF user control; its constructor only loads the XAML layout.
 */
using System.Windows.Controls;

namespace Oxyfuel.Views.SettingsWindow {

    /// <summary>
    /// Interaction logic for SettingsOxyfuelIgnitionCprControl.xaml
    /// </summary>
    public partial class SettingsOxyfuelIgnitionCprControl : UserControl {
        public SettingsOxyfuelIgnitionCprControl() {
            InitializeComponent();
        }
    }
}
