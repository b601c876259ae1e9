/*
 * WPF code-behind that only loads this control's XAML-defined layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace Oxyfuel.Views.MainWindow
{
    /// <summary>
    /// Interaktionslogik für mPresetControlView.xaml
    /// </summary>
    public partial class mPresetControlView : UserControl
    {
        public mPresetControlView()
        {
            // Named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
