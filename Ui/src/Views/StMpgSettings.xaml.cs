namespace Ui.Views
{
    /// <summary>
    /// Interaction logic for StMpgSettings.xaml
    /// </summary>
    public partial class StMpgSettings
    {
        #region Constructors

        /// <summary>
        /// Omits the base type, so it comes from the markup's root element.
        /// </summary>
        public StMpgSettings()
        {
            InitializeComponent();
        }

        #endregion
    }
}
