/*
 * Code-behind for a user control that adds no state or event handlers, so everything it shows is
 * defined in its markup.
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
    /// Interaction logic for DStateControlsMillHorizontal.xaml
    /// </summary>
    public partial class dStateControlsMillHorizontal : UserControl
    {
        public dStateControlsMillHorizontal()
        {   
            // Loads the markup into this instance.
            InitializeComponent();
        }            
    }
}
