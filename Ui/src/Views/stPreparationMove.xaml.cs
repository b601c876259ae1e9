/*
 * Code-behind for a WPF user control whose constructor only loads its XAML markup.
 */
namespace Ui.Views {
    using System.Windows;
    using System.Windows.Controls;
    using Ui.ViewModels;
    using Common;
    using Common.Helpers;


    /// <summary>
    /// Interaction logic for stPreparationMove.xaml
    /// </summary>
    public partial class stPreparationMove : UserControl {

        public stPreparationMove() {
            // Any code added here must come after this call, since named elements exist only
            // afterwards.
            InitializeComponent();
        }
    }
}
