/*
 * Builds the control from XAML, then swaps in the application-wide resource dictionary.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Plasma.Views
{
   /// <summary>
   /// Логика взаимодействия для mCutParamsTab.xaml
   /// </summary>
   public partial class mCutParamsTab : UserControl
   {
      public mCutParamsTab()
      {
         InitializeComponent();
         // Assigned after InitializeComponent, so this replaces any Resources the markup set.
         Resources = Application.Current.Resources;
      }
   }
}
