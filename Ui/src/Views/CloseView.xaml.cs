using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace Ui.Views
{
    #region CloseView
    /// <summary>
    /// This confirmation dialog view requests user confirmation to close the running server processes.
    /// </summary>
    public partial class CloseView
    {
        /// <summary>
        /// Index passed to Get/SetWindowLong to read or write the window style bits.
        /// </summary>
        private const int GWL_STYLE = -16;
        private const int WS_SYSMENU = 0x80000;

        #region Methods

        /// <summary>
        /// Loaded event handler.
        /// </summary>
        /// <param name="sender">Sender object which triggered the event.</param>
        /// <param name="e">The event's data.</param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The handle exists only once the window has been shown, so this runs in Loaded rather
            // than in the constructor.
            IntPtr windowHandle = new WindowInteropHelper(this).Handle;
            // Clearing WS_SYSMENU removes the system menu and with it the title bar close button,
            // so the dialog is closed through OK. The previous style value returned is not needed.
            _ = SetWindowLong(
                windowHandle,
                GWL_STYLE,
                GetWindowLong(windowHandle, GWL_STYLE) & ~WS_SYSMENU);
        }
        #endregion // Methods

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public CloseView()
        {
            // Loads the XAML, which hooks Window_Loaded and builds the template selector
            // resources.
            InitializeComponent();
        }

        #endregion // Constructor
        [DllImport("user32.dll", EntryPoint = "GetWindowLong", SetLastError = true)]
        private static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll", EntryPoint = "SetWindowLong")]
        private static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        private void OkButtonEvent(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult only works when the window was opened with ShowDialog, where it
            // becomes the return value.
            DialogResult = true;
            Close();
        }
    }
    #endregion // CloseView

    #region CloseViewDataContentSelector

    /// <summary>
    /// This explicit data content selector is required, since we optionally bind to CloseServerOnly. A simple ternary operator in Binding to CloseServerOnly creates a dependency property exception.
    /// </summary>
    public class CloseViewDataContentSelector : System.Windows.Controls.DataTemplateSelector
    {
        #region Properties

        /// <summary>
        /// Gets or sets the <see cref="FrameworkElement" /> DataTemplate.
        /// </summary>
        public DataTemplate DefaultTemplate { get; set; }

        /// <summary>
        /// Gets or sets the <see cref="FrameworkElement" /> DataTemplate.
        /// </summary>
        public DataTemplate CloseClientAndServerTemplate { get; set; }

        #endregion // Properties
        /// <summary>
        /// Select dialog content DataTemplate.
        /// </summary>
        /// <param name="item">The item content of the ContentControl.</param>
        /// <param name="container">The ContentControl.</param>
        public override DataTemplate SelectTemplate(
            object item,
            DependencyObject container)
        {
            // The item is the bound CloseServerOnly value; a non-bool item throws an invalid cast.
            // False selects the client-and-server text.
            if ((bool)item)
            {
                return DefaultTemplate;
            }
            return CloseClientAndServerTemplate;
        }
    }
    #endregion // CloseViewDataContentSelector

}
