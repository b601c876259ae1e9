/*
 * WPF user control with no code logic; its layout lives in XAML.
 */
namespace Ui.Views.ProbingTab
{
  using System.Windows;
  using System.Windows.Controls;

  /// <summary>
  /// Interaction logic for RoundStockControl.xaml
  /// </summary>
  public partial class RoundStockControl : UserControl
  {
    #region Constructors and Destructors

    /// <summary>
    /// Loads the XAML-defined child elements.
    /// </summary>
    public RoundStockControl() { this.InitializeComponent(); }

    #endregion
  }
}
