/*
 * WPF user control defined entirely by its XAML markup.
 */
namespace Ui.Views.SettingsWindow
{
  using System.Windows.Controls;

  public partial class SettingsSignalInfoControl : UserControl
  {
    public SettingsSignalInfoControl() { this.InitializeComponent(); }
  }
}
