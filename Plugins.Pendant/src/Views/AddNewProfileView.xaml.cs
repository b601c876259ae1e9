using System.Windows;

namespace Plugins.Pendant.Views
{
    /// <summary>
    /// Dialog asking for the name of a new profile and the profile to copy.
    /// </summary>
    public partial class AddNewProfileView : Window
    {
        public AddNewProfileView()
        {
            InitializeComponent();
        }

        private void OkClick(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
