namespace Oxyfuel.Views.MainWindow
{
  /// <summary>
  /// Interaction logic for dStateControls.xaml
  /// </summary>
  public partial class dStateControls
  {
    public dStateControls()
    {
      // Named elements such as BtnDiagTorchToggle stay null until InitializeComponent loads the
      // XAML.
      InitializeComponent();
    }
  }
}
