using System.Windows;
using System.Windows.Controls;
using Plasma.ViewModels;

namespace Plasma.Views
{
  /// <summary>
  /// Interaction logic for dTHCLockedLEDs.xaml
  /// </summary>
  public partial class dTHCLockedLEDs : UserControl
  {
    /// <summary>
    /// Seven lock-reason lights, each paired with its text in the next column.
    /// </summary>
    public dTHCLockedLEDs()
    {
      InitializeComponent();
    }
  }
}
