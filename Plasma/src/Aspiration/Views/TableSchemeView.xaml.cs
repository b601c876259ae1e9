using System.Windows.Controls;

namespace Plasma.Aspiration.Views
{
    /// <summary>
    /// Interaction logic for TableSchemeView.xaml
    /// </summary>
    public partial class TableSchemeView
    {
        public TableSchemeView()
        {
            // InitializeComponent creates both rotate buttons and their arrow paths; touching them
            // before this call fails.
            InitializeComponent();
        }
    }
}
