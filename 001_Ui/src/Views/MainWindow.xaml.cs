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
        }

        #endregion
    }
}
