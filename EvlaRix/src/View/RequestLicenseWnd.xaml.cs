using System.Windows;
using Wpf.DialogService.Abstract;

namespace EvlaRix.View
{
    /// <summary>
    /// Interaction logic for RequestLicenseWnd.xaml; the dialog service shows it for
    /// RequestLicenceViewModel. Window's own members implement both dialog interfaces.
    /// </summary>
    public partial class RequestLicenseWnd : Window, IDialog, IModelessDialog
    {
        public RequestLicenseWnd()
        {
            InitializeComponent();
        }
    }
}
