namespace Ui.Views
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;


    #region Public Class mPreviewButtonsControl
    /// <summary>
    /// Interaction logic of "mPreviewButtonsControl"
    /// </summary>
    public partial class mPreviewButtonsControl : UserControl
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="mPreviewButtonsControl"/> class.
        /// </summary>
        public mPreviewButtonsControl()
        {
            // Loads the markup that creates the named rotate, move, zoom and reset buttons for the
            // 3D preview.
            InitializeComponent();
        }

        #endregion
    }
    #endregion
}
