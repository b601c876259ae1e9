/*
 * Code-behind for a user control that only loads its XAML-defined content.
 */
using System.Windows.Controls;

namespace Ui.Views
{
    public partial class TabSettingsToolView : UserControl
    {
        public TabSettingsToolView()
        {
            InitializeComponent();
        }
    }
}
