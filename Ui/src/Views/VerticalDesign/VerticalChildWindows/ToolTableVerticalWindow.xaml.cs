/*
 * WPF window whose code-behind only loads its XAML layout and implements the dialog service's
 * IDialog and IModelessDialog interfaces.
 */
using System.Windows;
using Wpf.DialogService.Abstract;

namespace Ui.Views.VerticalDesign.VerticalChildWindows
{
    /// <summary>
    /// Interaction logic for ToolTableVerticalWindow.xaml
    /// </summary>
    public partial class ToolTableVerticalWindow : Window, IDialog, IModelessDialog
    {
        public ToolTableVerticalWindow()
        {
            // Builds the XAML-declared controls; they are null until this runs.
            InitializeComponent();
        }
    }
}
