/*
 * WPF user control whose layout comes from its XAML file; the code-behind only loads that markup
 * when constructed.
 */
using System.Windows;
using System.Windows.Controls;

namespace Ui.Views.VerticalDesign.VerticalSettingsControls
{
    /// <summary>
    /// Логика взаимодействия для TabSettingsMultiplexerVerticalControl.xaml
    /// </summary>
    public partial class TabSettingsMultiplexerVerticalControl : UserControl
    {
        public TabSettingsMultiplexerVerticalControl()
        {
            // Builds the XAML-defined visual tree; named elements from the markup stay null until
            // this call runs.
            InitializeComponent();
        }
    }
}
