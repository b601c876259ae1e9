using System.Windows;
using System.Windows.Controls;

namespace Ui.Views
{
    /// <summary>
    /// Interaction logic for MiscParamsControl.xaml
    /// </summary>
    public partial class MiscParamsControl : UserControl
    {
        /// <summary>
        /// Code-behind only builds the view; the general parameters are meant to come through the
        /// bindings in the markup.
        /// </summary>
        public MiscParamsControl()
        {
            InitializeComponent();
        }
    }
}
