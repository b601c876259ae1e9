/*
 * Code-behind for a WPF user control; all its layout and behaviour come from its XAML.
 */
namespace Ui.Views {
    using System.Windows;
    using System.Windows.Controls;
    using Ui.ViewModels;
    using Common;
    using Common.Helpers;
    using Ui.Helpers;

    /// <summary>
    /// Interaktionslogik für stProbingParams.xaml
    /// </summary>
    public partial class stProbingParams : UserControl {
        public stProbingParams() {
            // Loads the XAML markup and connects its named elements to fields of this partial
            // class.
            InitializeComponent();
        }
    }
}
