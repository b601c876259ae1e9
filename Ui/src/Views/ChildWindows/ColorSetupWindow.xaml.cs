/*
 * Code-behind for a WPF window that only loads the layout defined in its XAML.
 */
using System.Windows;


namespace Ui.Views.ChildWindows
{
    /// <summary>
    /// Interaction logic for ColorSetupWindow.xaml
    /// </summary>
    public partial class ColorSetupWindow : Window
    {
        #region constructor

        public ColorSetupWindow()
        {
            // Builds the controls declared in the paired XAML; without this call the window stays
            // empty.
            InitializeComponent();
        }
        #endregion
    }
}
