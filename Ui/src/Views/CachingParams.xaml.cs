/*
 * Hosts a user control whose code-behind only builds its XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Ui.Views
{
    public partial class CachingParams : UserControl
    {
        public CachingParams()
        {
            this.InitializeComponent();
        }
    }
}
