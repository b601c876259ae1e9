/*
 * WPF user control code-behind whose constructor builds the miscellaneous settings tab from its
 * XAML markup.
 */
using System.Windows.Controls;

namespace Ui.Views.VerticalDesign.VerticalSettingsControls
{
  /// <summary>
  ///   Логика взаимодействия для TabSettingsMiscVerticalView.xaml
  /// </summary>
  public partial class TabSettingsMiscVerticalView : UserControl
  {
    public TabSettingsMiscVerticalView()
    {
      // Creates the markup's elements; access them only after this call.
      InitializeComponent();
    }
  }
}
