/*
 * Code-behind for a WPF user control. Its only logic is the constructor, which themes the control
 * and then builds it.
 */
using System.Windows.Controls;
using GalaSoft.MvvmLight;

namespace Plasma.Views.SettingsWindow
{
    /// <summary>
    /// Interaction logic for CutterSchemeControl.xaml
    /// </summary>
    public partial class CutterSchemeControl : UserControl
    {
        public CutterSchemeControl()
        {
            // The theme call runs before InitializeComponent loads the control's XAML markup.
            TemplateApplicator.ApplySystemTheme(this);
            InitializeComponent();
        }
    }
}
