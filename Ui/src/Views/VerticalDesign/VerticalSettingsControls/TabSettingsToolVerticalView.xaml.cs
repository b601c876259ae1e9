/*
 * A user control that only loads its XAML-defined layout through InitializeComponent and has no
 * code-behind logic.
 */
using System.Windows.Controls;

namespace Ui.Views.VerticalDesign.VerticalSettingsControls
{
    /// <summary>
    /// TabSettingsToolVerticalView
    /// </summary>
    public partial class TabSettingsToolVerticalView : UserControl
    {
        /// <summary>
        /// TabSettingsToolVerticalView
        /// </summary>
        public TabSettingsToolVerticalView()
        {
            InitializeComponent();
        }
    }
}
