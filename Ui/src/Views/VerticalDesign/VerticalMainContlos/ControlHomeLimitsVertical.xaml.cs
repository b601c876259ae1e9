/*
 * A user control whose code-behind only loads the layout defined in its XAML and adds no logic or
 * state.
 */
using System.Windows.Controls;

namespace Ui.Views.VerticalDesign.VerticalMainContlos
{
    /// <summary>
    /// ControlHomeLimitsVertical
    /// </summary>
    public partial class ControlHomeLimitsVertical : UserControl
    {
        /// <summary>
        /// ControlHomeLimitsVertical
        /// </summary>
        public ControlHomeLimitsVertical()
        {
            InitializeComponent();
        }
    }
}
