/*
 * Code-behind for a WPF user control; its one constructor just loads the XAML-defined content and
 * holds no further state.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Command;

namespace Ui.Views
{
    // Interaction logic for tabSettingsSpindleView.xaml
    public partial class tabSettingsSpindleView : System.Windows.Controls.UserControl
    {
        public tabSettingsSpindleView()
        {
            // Builds the control tree from the XAML, so named elements can only be used after this
            // call.
            this.InitializeComponent();
        }
    }
}
