namespace Ui.Views.SettingsWindow
{
  using System.Windows.Controls;

  /// <summary>
  /// Interaction logic for stOptionNoLic.xaml
  /// </summary>
  public partial class stOptionNoLic : UserControl
  {
    /// <summary>
    /// The layout comes entirely from the markup, so this class holds no logic of its own.
    /// </summary>
    public stOptionNoLic() { this.InitializeComponent(); }
  }
}
