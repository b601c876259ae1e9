using Plasma.Views.Shared;
using System.Windows;
using System.Windows.Controls;
using Plasma.ViewModels;
using Plasma.Misc.MVVMHacks;
using PlasmaDataModel.InternalData;
using Common.VersionTolerantSerialization;
using Plasma.ViewModels.Dialogs;
using Plasma.Views.Dialogs;
using Ui.Wpf.ExtendedControls.Controls;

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
