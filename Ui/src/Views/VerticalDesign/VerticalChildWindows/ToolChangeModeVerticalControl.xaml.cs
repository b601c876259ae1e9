using System.Windows.Controls;
using Common;

namespace Ui.Views.VerticalDesign.VerticalChildWindows
{
    /// <summary>
    /// Interaction logic for ToolChangeModeVerticalControl.xaml
    /// </summary>
    public partial class ToolChangeModeVerticalControl : UserControl
    {
        #region Constructor
        /// <summary>
        /// Initial ToolChnage Mode Control
        /// </summary>
        public ToolChangeModeVerticalControl()
        {
            // Builds the named radio buttons and the nine axis rows X to W declared in the XAML;
            // those fields do not exist before this call.
            InitializeComponent();
        }

        #endregion
    }
}
