/*
 * Code-behind for a WPF user control holding no logic beyond loading its XAML.
 */
using System.Windows.Controls;

namespace Oxyfuel.Views.SettingsWindow {
   
    /// <summary>
    /// Interaction logic for SettingsOxyfuelMiscControl.xaml
    /// </summary>
    public partial class SettingsOxyfuelMiscControl : UserControl {
        public SettingsOxyfuelMiscControl() {
            InitializeComponent();
        }
    }
}
