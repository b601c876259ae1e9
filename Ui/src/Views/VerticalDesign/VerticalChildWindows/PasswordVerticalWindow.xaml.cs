/*
 * Code-behind for a WPF window that only loads its XAML and implements the dialog-service marker
 * interfaces IDialog and IModelessDialog.
 */
using System.Windows;
using Wpf.DialogService.Abstract;

namespace Ui.Views.VerticalDesign.VerticalChildWindows
{
    /// <summary>
    /// Interaction logic for PasswordVerticalWindow.xaml
    /// </summary>
    public partial class PasswordVerticalWindow : Window, IDialog , IModelessDialog
    {
        #region Constructor
        public PasswordVerticalWindow()
        {
            // Controls named in the XAML stay null until this generated call loads the markup.
            InitializeComponent();
        }
        #endregion
    }
}
