 /*
  * WPF user control code-behind whose constructor builds the G-code settings tab from its paired
  * XAML.
  */
 using System.Windows.Controls;

 namespace Ui.Views.VerticalDesign.VerticalSettingsControls
 {
   /// <summary>
   ///   Логика взаимодействия для TabSettingsGCodeVerticalView.xaml
   /// </summary>
   public partial class TabSettingsGCodeVerticalView : UserControl
   {
    public TabSettingsGCodeVerticalView()
    {
     // Loads the XAML; named elements exist only after this runs.
     InitializeComponent();
    }
   }
 }
