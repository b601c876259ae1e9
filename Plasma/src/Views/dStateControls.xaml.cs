using System.Windows;
using System.Windows.Controls;

namespace Plasma.Views
{
  /// <summary>
  /// Interaction logic for dStateControls.xaml
  /// </summary>
  public partial class dStateControls : UserControl
  {
    /// <summary>
    /// Three diagnostic toggles share one grid row, one column each.
    /// </summary>
    public dStateControls()
    {
      InitializeComponent();
    }
  }
}
