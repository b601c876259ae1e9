/*
 * Code-behind for a WPF settings panel defined in XAML; the constructor only loads that markup and
 * adds no behavior.
 */
using System.Windows;
using System.Windows.Controls;

namespace Ui.Views.SettingsWindow
{
    /// <summary>
    /// Логика взаимодействия для StMotorsAdditionalSignalsControl.xaml
    /// </summary>
    public partial class StMotorsAdditionalSignalsControl : UserControl
    {
        public StMotorsAdditionalSignalsControl()
        {
            // Creates the XAML-defined children; nothing else is initialized here.
            InitializeComponent();
        }
    }
}
