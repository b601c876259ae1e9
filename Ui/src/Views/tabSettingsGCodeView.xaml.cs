/*
 * WPF code-behind for a settings view that hands itself to OnViewCreated before loading its XAML.
 */
using System.Windows.Controls;
using static Ui.Views.ViewLocalization;

namespace Ui.Views
{
    public partial class tabSettingsGCodeView : UserControl
    {
        public tabSettingsGCodeView()
        {
            OnViewCreated(this);
            InitializeComponent();
        }
    }
}
