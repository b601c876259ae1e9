namespace Plasma.Views
{
    using System.Windows.Input;
    using Wpf.DialogService.Models;

    /// <summary>
    /// The modeless THC simulation settings window (SimSettingsViewModel).
    /// </summary>
    public partial class SimSettingsWindow : FollowedWindow
    {
        public SimSettingsWindow()
        {
            InitializeComponent();
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                Close();
            }
        }
    }
}
