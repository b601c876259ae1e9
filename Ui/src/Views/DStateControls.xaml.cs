/*
 * Code-behind for a user control with no logic of its own: all of its layout and behaviour come
 * from its markup.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.Windows.Controls.Primitives;

using Common;

namespace Ui.Views
{
    /// <summary>
    /// Interaction logic for DStateControls.xaml
    /// </summary>
    public partial class dStateControls : UserControl
    {
        public dStateControls()
        {
            // Builds the control tree from the markup.
            InitializeComponent();
        }
    }
}
