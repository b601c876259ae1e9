/*
 * Code-behind for a WPF user control whose constructor only builds the content defined in its
 * XAML; it keeps no state of its own.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Command;

namespace Ui.Views
{
    // Interaction logic for tabSettingsMiscView.xaml
    public partial class tabSettingsMiscView : System.Windows.Controls.UserControl
    {
        public tabSettingsMiscView()
        {
            // InitializeComponent loads the controls declared in the markup, so none of them exist
            // before this call returns.
            this.InitializeComponent();
        }
    }
}
