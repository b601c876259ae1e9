/*
 * WPF user control code-behind whose only logic loads its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace Ui.Views
{
    public partial class tabSettingsMultiplexerControl : UserControl
    {
        public tabSettingsMultiplexerControl()
        {
            // XAML-named elements stay null until this call runs.
            InitializeComponent();
        }
    }
}
