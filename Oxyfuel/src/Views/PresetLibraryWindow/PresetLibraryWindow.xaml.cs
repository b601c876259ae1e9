/*
 * Code-behind for a WPF window whose layout is declared in its paired XAML.
 */
namespace Oxyfuel.Views.PresetLibraryWindow
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;

    /// <summary>
    /// Interaction logic for PresetLibraryWindow.xaml
    /// </summary>
    public partial class PresetLibraryWindow : System.Windows.Window {
        public PresetLibraryWindow() {
            // Builds that XAML layout at construction; skipping it leaves an empty window.
            this.InitializeComponent();
        }
    }
}
