/*
 * Code-behind for a WPF user control whose constructor only loads its XAML-defined layout; the
 * class adds no fields or logic.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Command;

namespace Ui.Views
{
    // Interaction logic for tabSettingsPinoutsView.xaml
    public partial class tabSettingsPinoutsView : System.Windows.Controls.UserControl
    {
        public tabSettingsPinoutsView()
        {
            // The markup-declared child controls are created here, so any code added to the
            // constructor must follow this call.
            this.InitializeComponent();
        }
    }
}
