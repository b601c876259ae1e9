/*
 * Code-behind for a WPF user control with no logic of its own beyond its XAML markup.
 */
namespace Ui.Views {
    using System.Windows;
    using System.Windows.Controls;
    using Ui.ViewModels;
    using Common;
    using Common.Helpers;
    using Ui.Helpers;


    /// <summary>
    /// Interaktionslogik für stFeatureInDevelopment.xaml
    /// </summary>
    public partial class stFeatureInDevelopment : UserControl {
        public stFeatureInDevelopment() {
            // Builds the visual tree from the XAML; without this call the control shows nothing.
            InitializeComponent();
        }
    }
}
