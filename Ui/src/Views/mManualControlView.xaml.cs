/*
 * WPF user control code-behind with no logic of its own; construction only builds the
 * XAML-declared tree.
 */
using Common;
using GalaSoft.MvvmLight.Messaging;
using Shared.Core;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;

namespace Ui.Views
{
    /// <summary>
    /// Interaction logic for mManualControlView.xaml
    /// </summary>
    public partial class mManualControlView : UserControl
    {
        public mManualControlView()
        {
            // Creates the named XAML elements, so nothing may touch them before this call.
            InitializeComponent();
        }
    }
}
