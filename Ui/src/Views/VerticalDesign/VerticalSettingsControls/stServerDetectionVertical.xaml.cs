/*
 * Code-behind for a WPF user control that adds no behavior beyond building its XAML-defined
 * content.
 */
using System.Windows.Controls;

namespace Ui.Views.VerticalDesign.VerticalSettingsControls
{
    /// <summary>
    /// Логика взаимодействия для stServerDetectionVertical.xaml
    /// </summary>
    public partial class stServerDetectionVertical : UserControl
    {
        public stServerDetectionVertical()
        {
            // Builds the control's visual tree from its paired XAML markup.
            InitializeComponent();
        }
    }
}
