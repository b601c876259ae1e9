using System.Threading;
using System.Windows;
using Control = System.Windows.Controls.Control;
using Ui;

namespace Ui.Views
{
    public partial class MainWindow : Window
    {
        #region Constructor

        public MainWindow()
        {
            // Blocks the constructing thread, normally the UI thread, for 200 ms on every
            // MainWindow creation, before any XAML is loaded.
            Thread.Sleep(200);
            // Named elements such as GridMainWindowBackground stay null until this runs.
            InitializeComponent();
            // The text boxes of the main window and of the module's views report their focus to the
            // text input view model, so the shortcuts pause while the operator types.
            AddHandler(GotFocusEvent, new RoutedEventHandler(TextControlFocusChanged), true);
            AddHandler(LostFocusEvent, new RoutedEventHandler(TextControlFocusChanged), true);
        }

        #endregion

        private static void TextControlFocusChanged(object sender, RoutedEventArgs e)
        {
            if (!(e.OriginalSource is System.Windows.Controls.Primitives.TextBoxBase) && !(e.OriginalSource is System.Windows.Controls.PasswordBox))
                return;

            var textInput = GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<Common.ViewModels.CommonTextInputViewModel>();
            (e.RoutedEvent == GotFocusEvent ? textInput.TextControlGotFocusCommand : textInput.TextControlLostFocusCommand).Execute(e);
        }
    }
}
