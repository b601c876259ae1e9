using System.Windows;
using Shared.Core;
using Wpf.DialogService.Abstract;

namespace Ui.Views.ChildWindows
{
    /// <summary>
    /// Interaction logic for CncStatisticWindow.xaml
    /// </summary>
    public partial class CncStatisticWindow : IDialog, IModelessDialog
    {
        public CncStatisticWindow()
        {
            // Localization is set up before InitializeComponent, so it runs before the XAML
            // content is built.
            InitLocalization();
            InitializeComponent();
            Logger.LogWindowConstructed(this);
        }

        /// <summary>
        /// Gives the window the UI culture before its markup loads.
        /// </summary>
        private void InitLocalization()
        {
            ViewLocalization.PrepareView(this);
        }

        #region IDialog Members

        bool? IDialog.DialogResult
        {
            get { return DialogResult; }
            set { DialogResult = value; }
        }

        /// <summary>
        /// This forwards to Window.ShowDialog, which blocks until the window closes.
        /// </summary>
        bool? IDialog.ShowDialog()
        {
            return ShowDialog();
        }

        #endregion
    }
}
