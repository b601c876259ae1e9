using System.Windows.Controls;

namespace Ui.Views.ChildWindows.ToolTable
{
    /// <summary>
    /// This control is where the user can manipulate the contents of the tool table.
    /// </summary>
    public partial class ToolTableMainControl : UserControl
    {
        #region ---------- Constructors ----------

        /// <summary>
        /// Standard constructor for XAML usage.
        /// </summary>
        public ToolTableMainControl()
        {
            // Loads the XAML-defined grid, buttons and tool change position group. No other setup
            // happens here.
            InitializeComponent();
        }

        #endregion
    }
}
