using System.Windows;

namespace Ui.Views
{
    /// <summary>
    /// Shows the progress of a file process over the main window; its view model places it and
    /// cancels the process.
    /// </summary>
    public partial class ProgressView : Window
    {
        public ProgressView()
        {
            InitializeComponent();
        }
    }
}
