/*
 * WPF user control whose content is defined entirely in its XAML markup.
 */
namespace Ui.Views.ProbingTab
{
  using System.Windows;
  using System.Windows.Controls;

  /// <summary>
  ///   Interaction logic for RoundHoleControl.xaml
  /// </summary>
  public partial class RoundHoleControl : UserControl
  {
    #region Constructors and Destructors

    /// <summary>
    /// Without InitializeComponent the control shows nothing.
    /// </summary>
    public RoundHoleControl() { InitializeComponent(); }

    #endregion
  }
}
