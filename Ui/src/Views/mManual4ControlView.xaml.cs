using System.Windows;
using System.Windows.Controls;
using GalaSoft.MvvmLight.Messaging;
using Ui.CustomControls;
using Ui.Helpers;
using Ui.Properties;
using Common;

// ReSharper disable once CheckNamespace

namespace Ui.Views
{
    /// <summary> Interaction logic for mManual4ControlView.xaml </summary>
    public partial class mManual4ControlView
    {
        /// <summary>
        /// The jog controls are laid out in the XAML, so this constructor only needs to load that
        /// layout before the view is shown.
        /// </summary>
        public mManual4ControlView()
        {
            InitializeComponent();
        }
    }
}
