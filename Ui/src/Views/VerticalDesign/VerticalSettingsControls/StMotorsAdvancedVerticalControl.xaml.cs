/*
 * WPF user control whose code-behind only loads the layout declared in its paired XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Ui.Views.VerticalDesign.VerticalSettingsControls
{
    /// <summary>
    /// Interaction logic for StMotorsAdvancedVerticalControl.xaml
    /// </summary>
    public partial class StMotorsAdvancedVerticalControl : UserControl
    {
        public StMotorsAdvancedVerticalControl()
        {
            // Loads the XAML content; named elements from the markup stay null until this runs.
            InitializeComponent();
        }
    }
}
