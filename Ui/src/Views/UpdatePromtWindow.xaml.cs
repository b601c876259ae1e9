/*
 * WPF window that implements the dialog service's IDialog and IModelessDialog interfaces; its
 * layout comes from XAML.
 */
using System.Windows;
using Wpf.DialogService.Abstract;


namespace Ui.Views
{
    /// <summary>
    /// Interaction logic for UpdatePromtWindow.xaml
    /// </summary>
    public partial class UpdatePromtWindow : Window, IDialog, IModelessDialog
    {
        public UpdatePromtWindow()
        {
            // Loads the XAML layout and its named elements.
            InitializeComponent();
        }
    }
}
