namespace Ui.Views.ChildWindows
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for PasswordViewControl.xaml
    /// </summary>
    public partial class PasswordViewControl : UserControl
    {
        /// <summary>
        /// Constructor for the PasswordViewControl class.
        /// </summary>
        public PasswordViewControl()
        {
            // Creates PbSettingsPassword and the three buttons from the XAML; code using these
            // named fields must run after this call.
            InitializeComponent();
        }
    }
}
