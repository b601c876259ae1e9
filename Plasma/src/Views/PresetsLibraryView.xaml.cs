/*
 * Window code-behind whose constructor only builds the layout from its XAML markup; no logic or
 * bindings are set up here.
 */
using static Plasma.Constants;
using Plasma.Models;
using Plasma.ViewModels;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Media3D;
using System.Windows.Media.TextFormatting;

namespace Plasma.Views
{
   /// <summary>
   /// Логика взаимодействия для PresetsLibraryView.xaml
   /// </summary>
   public partial class PresetsLibraryView : Window
   {
      public PresetsLibraryView()
      {
         InitializeComponent();
      }
   }
}
