/*
 * WPF user control code-behind whose constructor only builds the layout from its XAML markup.
 */
using System.Windows.Controls;

namespace Plasma.Views.MainWindow
{
    /// <summary>
    /// Interaktionslogik für ControlRegParams.xaml
    /// </summary>
    public partial class ControlRegParams : UserControl
    {
        public ControlRegParams()
        {
            // Elements named in the XAML stay null until this call returns.
            this.InitializeComponent();
        }
    }
}
