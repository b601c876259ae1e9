/*
 * Code-behind for a WPF settings panel whose layout is declared in XAML; the class itself holds no
 * state or logic.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Ui.Helpers;

namespace Ui.Views.SettingsWindow
{
    /// <summary>
    /// Interaction logic for StAxesTuningControl.xaml
    /// </summary>
    public partial class StAxesTuningControl : UserControl
    {
        public StAxesTuningControl()
        {
            // Loads the XAML content, so named child elements exist only after this call.
            InitializeComponent();
        }
    }
}
