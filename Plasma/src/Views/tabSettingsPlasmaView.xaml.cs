/*
 * Code-behind for a WPF user control whose constructor applies the theme helper, then loads its
 * XAML.
 */
using System.Windows.Controls;
using GalaSoft.MvvmLight;

namespace Plasma.Views
{
    public partial class tabSettingsPlasmaView : UserControl
    {
        public tabSettingsPlasmaView()
        {
            TemplateApplicator.ApplySystemTheme(this);
            InitializeComponent();
        }
    }
}
