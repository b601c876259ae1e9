/*
 * Code-behind that builds the axes settings view and removes every input binding from its plot.
 */
using System.Windows.Controls;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;

namespace Ui.Views {
  /// <summary>
  /// Логика взаимодействия для tabSettingsAxesView.xaml
  /// </summary>
  public partial class tabSettingsAxesView {
    public tabSettingsAxesView() {
      InitializeComponent();
      // Must follow InitializeComponent, which creates the named PlotView element.
      PlotView.ActualController.UnbindAll();
    }
  }
}
