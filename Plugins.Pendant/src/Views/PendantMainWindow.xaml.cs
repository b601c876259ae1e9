using System.Windows;

namespace Plugins.Pendant.Views
{
    /// <summary>
    /// The pendant settings window: device, profile and the editor of the selected profile.
    /// </summary>
    public partial class PendantMainWindow : Window
    {
        public PendantMainWindow()
        {
            InitializeComponent();
        }
    }
}
