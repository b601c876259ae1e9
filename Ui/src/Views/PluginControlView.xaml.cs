using System.Windows;

namespace Ui.Views
{
    #region PluginControlView

    /// <summary>
    /// View to edit plugin control host user controls configuration settings.
    /// </summary>
    public partial class PluginControlView
    {
        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public PluginControlView()
        {
            // Loads the XAML settings grid and the OK, Cancel and Apply buttons; Cancel closes
            // through IsCancel.
            InitializeComponent();
        }
        #endregion // Constructor

        private void OkButtonEvent(object sender, RoutedEventArgs e)
        {
            // The caller applies the plug-in choices when the dialog ends with true.
            DialogResult = true;
        }
    }
    #endregion // PluginControlView
}
