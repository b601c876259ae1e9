namespace Ui.Views
{
    using System.Windows;

    /// <summary>
    /// Interaction logic for BugReportView.xaml
    /// </summary>
    public partial class BugReportView : Window
    {
        public BugReportView()
        {
            // Builds the named buttons and text box from the XAML.
            InitializeComponent();
        }
    }
}
