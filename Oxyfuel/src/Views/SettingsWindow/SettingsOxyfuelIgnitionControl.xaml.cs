/*
 * Code-behind for a WPF user control with no logic of its own.
 */
using System.Windows;
using System.Windows.Controls;
using Common.Views;

namespace Oxyfuel.Views.SettingsWindow {
    /// <summary>
    ///     Interaction logic for SettingsOxyfuelIgnitionControl.xaml
    /// </summary>
    public partial class SettingsOxyfuelIgnitionControl : UserControl {
        public SettingsOxyfuelIgnitionControl() {
            // Loads the XAML-declared content; skipping it leaves the control empty.
            InitializeComponent();
        }
    }
}
