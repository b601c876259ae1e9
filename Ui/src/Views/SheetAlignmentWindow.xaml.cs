/*
 * Hides this window when Escape is pressed, listening on both the window and the application's
 * main window, and ignores Escape that originates in the rotation value text box.
 */
namespace Ui.Views
{
    using System.CodeDom.Compiler;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System.Windows.Markup;
    using Common.Helpers.Behavior;
    using Ui.Helpers;

    /// <summary>
    /// Interaction logic for SheetAlignmentWindow.xaml
    /// </summary>
    public partial class SheetAlignmentWindow : Window
    {
        #region Constructors

        public SheetAlignmentWindow()
        {
            InitializeComponent();

            this.PreviewKeyDown += this.OnWindowKeyDown;
            // Hooking the main window too lets Escape hide this window while focus is there.
            Application.Current.MainWindow.PreviewKeyDown += this.OnWindowKeyDown;
        }

        #endregion Constructors

        #region Methods

        private void OnWindowKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape && !object.Equals(e.OriginalSource, this.TextBoxSheetAlignmentRotationValue))
            {
                // Collapsing rather than closing leaves the window instance available to show
                // again.
                this.Visibility = Visibility.Collapsed;
            }
        }

        protected override void OnClosed(System.EventArgs e)
        {
            base.OnClosed(e);
        }

        #endregion Methods
    }
}
