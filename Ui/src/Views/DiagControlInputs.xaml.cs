/*
 * Exposes two orientation settings as dependency properties, so they can be set, bound or styled
 * from markup. Both default to Horizontal, and the constructor only loads the control's markup.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using System.Windows.Controls.Primitives;

using GalaSoft.MvvmLight.Command;
using EvlaRix;

using Ui.Views;

namespace Ui.Views
{
    /// <summary>
    /// Interaction logic for DiagControlInputs.xaml
    /// </summary>
    public partial class DiagControlInputs : UserControl
    {
        /// <summary>
        /// The registered name must match the wrapper property's name for markup and bindings to
        /// find it.
        /// </summary>
        public static readonly DependencyProperty ItemsInGroupOrientationProperty =
           DependencyProperty.Register("ItemsInGroupOrientation", typeof(Orientation), typeof(DiagControlInputs), new PropertyMetadata(Orientation.Horizontal));

        public Orientation ItemsInGroupOrientation
        {
            // XAML and bindings call GetValue and SetValue directly, so logic added to these
            // accessors would be skipped.
            get { return (Orientation)GetValue(ItemsInGroupOrientationProperty); }
            set { SetValue(ItemsInGroupOrientationProperty, value); }
        }

        /// <summary>
        /// Follows the same pattern and default as the item orientation property above.
        /// </summary>
        public static readonly DependencyProperty GroupsOrientationProperty =
            DependencyProperty.Register("GroupsOrientation", typeof(Orientation), typeof(DiagControlInputs), new PropertyMetadata(Orientation.Horizontal));

        public Orientation GroupsOrientation
        {
            get { return (Orientation)GetValue(GroupsOrientationProperty); }
            set { SetValue(GroupsOrientationProperty, value); }
        }
        
        public DiagControlInputs()
        {
            InitializeComponent();
        }
        
    }
    
}
