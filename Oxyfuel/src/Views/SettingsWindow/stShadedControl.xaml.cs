/*
 * Code-behind for a WPF user control. Its constructor loads the XAML markup that defines the
 * control's visual content.
 */
namespace Oxyfuel.Views.SettingsWindow
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for stShadedControl.xaml
    /// </summary>
    public partial class stShadedControl : UserControl
    {
        public stShadedControl()
        {
            this.InitializeComponent();
        }
    }
}
