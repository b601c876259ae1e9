namespace Ui.Views
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for UserMacroControlView.xaml
    /// </summary>
    public partial class UserMacroControlView : UserControl
    {
        /// <summary>
        /// The user macro buttons of the main window; everything they show and run comes from
        /// bindings to UserMacroControlViewModel.
        /// </summary>
        public UserMacroControlView()
        {
            this.InitializeComponent();
        }
    }
}
