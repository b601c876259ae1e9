namespace Plasma.Aspiration.Views
{
    /// <summary>
    /// Interaction logic for CommonPropertiesControl.xaml
    /// </summary>
    public partial class CommonPropertiesControl
    {
        public CommonPropertiesControl()
        {
            // InitializeComponent must run first so the four TextBox fields exist before anything
            // reads them.
            InitializeComponent();
        }
    }
}
