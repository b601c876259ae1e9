/*
 * Code-behind for a WPF user control, set up like the other settings controls.
 */
using System.Windows.Controls;
using GalaSoft.MvvmLight;

namespace Plasma.Views.SettingsWindow
{
    /// <summary>
    /// Interaction logic for OhmicSensorSettingsControl.xaml
    /// </summary>
    public partial class OhmicSensorSettingsControl : UserControl
    {
        public OhmicSensorSettingsControl()
        {
            // The theme helper is applied first, and InitializeComponent then loads the
            // XAML-defined content.
            TemplateApplicator.ApplySystemTheme(this);
            InitializeComponent();
        }
    }
}
