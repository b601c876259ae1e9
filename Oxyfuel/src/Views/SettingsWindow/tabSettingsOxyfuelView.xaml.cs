/*
 * Code-behind for a WPF user control. Its constructor loads the markup, and elements named in that
 * markup stay unset until InitializeComponent has run.
 */
namespace Oxyfuel.Views.SettingsWindow
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for tabSettingsOxyfuelView.xaml
    /// </summary>
    public partial class tabSettingsOxyfuelView : UserControl
    {
        public tabSettingsOxyfuelView()
        {
            this.InitializeComponent();
        }
    }
}
