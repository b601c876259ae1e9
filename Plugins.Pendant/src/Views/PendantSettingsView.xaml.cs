using System.Windows;

namespace Plugins.Pendant.Views
{
    /// <summary>
    /// Dialog for the settings of the selected device; it closes when CloseTrigger is set.
    /// </summary>
    public partial class PendantSettingsView : Window
    {
        public PendantSettingsView()
        {
            InitializeComponent();
        }
    }
}
