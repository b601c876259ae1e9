/*
 * Code-behind for a WPF settings panel whose content and bindings live entirely in its XAML
 * markup; it adds no logic.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Ui.Views.SettingsWindow
{
    /// <summary>
    /// Interaction logic for StAxesSoftLimitsControl.xaml
    /// </summary>
    public partial class StAxesSoftLimitsControl : UserControl
    {
        public StAxesSoftLimitsControl()
        {
            // Builds the XAML-declared element tree; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
