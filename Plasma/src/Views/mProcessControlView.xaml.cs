/*
 * Loads its XAML layout, then shares the application's resource dictionary as its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace Plasma.Views
{
    /// <summary>
    /// Логика взаимодействия для mProcessControlView.xaml
    /// </summary>
    public partial class mProcessControlView : UserControl
    {
        public mProcessControlView()
        {
            InitializeComponent();
            // Coming after InitializeComponent, this assignment overrides any control-level
            // Resources from markup.
            Resources = Application.Current.Resources;
        }
    }
}
