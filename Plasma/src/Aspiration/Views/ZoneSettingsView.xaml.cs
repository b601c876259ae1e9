/*
 * Code-behind for the zone settings view, which only builds its markup-defined layout.
 */
namespace Plasma.Aspiration.Views
{
    public partial class ZoneSettingsView
    {
        public ZoneSettingsView()
        {
            // Must run before any named child elements are used.
            InitializeComponent();
        }
    }
}
