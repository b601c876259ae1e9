/*
 * Code-behind for a user control that only loads its XAML-defined content and adds no logic.
 */
namespace Ui.Views
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for ttToolChangeModeView.xaml
    /// </summary>
    public partial class ttToolChangeModeView : UserControl
    {
        public ttToolChangeModeView()
        {
            this.InitializeComponent();
        }
    }
}
