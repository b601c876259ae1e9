/*
 * Code-behind that builds the view and supplies a filter that narrows a bound motor list to
 * spindle motors.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Common;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using Ui.XmlConfiguration.Models;

namespace Ui.Views {
  /// <summary>
  /// Логика взаимодействия для stSpindleStepDir.xaml
  /// </summary>
  public partial class stSpindleStepDir {
    public stSpindleStepDir() {
      InitializeComponent();
    }

    private void MotorsListOnFilter(object sender, FilterEventArgs e) {
      // Items that are not ConfigMotor, including null, are rejected.
      e.Accepted = (e.Item as ConfigMotor)?.IsSpindleMotor ?? false;
    }
  }
}
