/*
 * WPF code-behind for a settings view; it passes itself to OnViewCreated, then loads its XAML.
 */
using System.Windows.Controls;
using static Ui.Views.ViewLocalization;

namespace Ui.Views
{
    public partial class tabSettingsGeneralView : UserControl
    {
        public tabSettingsGeneralView()
        {
            OnViewCreated(this);
            InitializeComponent();
        }
    }
}
