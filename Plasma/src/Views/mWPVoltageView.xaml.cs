using System.Windows;
using System.Windows.Controls;
using Plasma.ViewModels;

namespace Plasma.Views
{
  /// <summary>
  /// Interaction logic for mWPVoltageView.xaml
  /// </summary>
  public partial class mWPVoltageView : UserControl
  {
    /// <summary>
    /// Plus and minus for the desired voltage are ToggleButtons, with separate boxes for desired
    /// and measured values; all behaviour comes from bindings, none from this class.
    /// </summary>
    public mWPVoltageView()
    {
      InitializeComponent();
    }
  }
}
