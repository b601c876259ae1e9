using System.Windows;

namespace Ui.Views
{
    /// <summary>
    /// Offers an available update; its buttons close it through the view model's commands, which
    /// set the dialog result.
    /// </summary>
    public partial class UpdateAvailableView : Window
    {
        public UpdateAvailableView()
        {
            InitializeComponent();
        }
    }
}
