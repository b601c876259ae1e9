/*
 * Code-behind whose constructor only loads the markup-defined content.
 */
namespace Ui.Views
{
    public partial class stSettingPasswordProtected
    {
        public stSettingPasswordProtected()
        {
            InitializeComponent();
        }
    }
}
