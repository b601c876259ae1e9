/*
 * Code-behind for a WPF user control whose visible content is declared entirely in XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Ui.Views
{
    /// <summary>
    /// Interaction logic for HomingTypeRadioButtonsControl.xaml
    /// </summary>
    public partial class stHomingTypeRadioControl : UserControl
    {
        public stHomingTypeRadioControl()
        {
            // Builds the XAML-declared elements; without this call the control stays empty.
            InitializeComponent();
        }
    }
}
