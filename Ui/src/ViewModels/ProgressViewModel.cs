using System;
using System.Windows;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Common.Helpers.Methods;
using Ui.Constants;
namespace Ui.ViewModels
{
    /// <summary>
    /// Progress class that contains common logic for acq/verify
    /// </summary>
    public class ProgressViewModel : ViewModelBase
    {
        /// <summary>
        /// Event to handle cancel of command via secondary thread
        /// </summary>
        public event EventHandler ProcessCancelled;

        /// <summary>
        /// Notify the main thread 
        /// </summary>
        protected void OnProcessCancelled()
        {
            // Copy the delegate first so that a subscriber removed on another thread between the
            // null check and the call cannot leave a null to invoke.
            EventHandler handler = this.ProcessCancelled;
            if (handler != null)
            {
                // Subscribers are told only that a cancel happened; the empty arguments carry no
                // data.
                handler(this, new EventArgs());
            }
        }
        /// <summary>
        /// Creates the progress of a controller operation, shown over the main window.
        /// </summary>
        /// <param name="progressTitlePrefix">Text placed before the current progress in the title.</param>
        /// <param name="canCancel">Whether the user may cancel the operation.</param>
        /// <param name="mainWindow">The window the progress window is placed over.</param>
        public ProgressViewModel(string progressTitlePrefix, bool canCancel, Window mainWindow)
        {
            this._progressTitlePrefix = progressTitlePrefix;
            this._canCancel = canCancel;
            this._mainWindow = mainWindow;
            this._dpiInformation = GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<ClientVisualState>();
            this.ProgressTitle = progressTitlePrefix;
            this.ProcessWindowMove();
        }

        #region Properties

        /// <summary>
        /// DPI information used to scale the window placement
        /// </summary>
        private ClientVisualState _dpiInformation;

        /// <summary>
        /// Main window the progress window is placed over
        /// </summary>
        private Window _mainWindow;

        /// <summary>
        /// Text placed before the current progress in the title
        /// </summary>
        private string _progressTitlePrefix;

        /// <summary>
        /// Height of Window
        /// </summary>
        private double _windowHeight;
        /// <summary>
        /// Getter for window height
        /// </summary>
        public double WindowHeight
        {
            get
            {
                return this._windowHeight;
            }
            set
            {
                this._windowHeight = value;
                // Name must match the bound property exactly, or the view will not refresh.
                RaisePropertyChanged("WindowHeight");
            }
        }
        /// <summary>
        /// Width of window
        /// </summary>
        private double _windowWidth;
        /// <summary>
        /// Width of window
        /// </summary>
        public double WindowWidth
        {
            get
            {
                return this._windowWidth;
            }
            set
            {
                this._windowWidth = value;
                RaisePropertyChanged("WindowWidth");
            }
        }
        /// <summary>
        /// Placement of window from left of the screen
        /// </summary>
        private double _windowLeft;
        /// <summary>
        /// Window left position
        /// </summary>
        public double WindowLeft
        {
            get
            {
                return this._windowLeft;
            }
            set
            {
                this._windowLeft = value;
                RaisePropertyChanged("WindowLeft");
            }
        }
        /// <summary>
        /// Placement of window from top of the screen
        /// </summary>
        private double _windowTop;
        /// <summary>
        /// Window top position
        /// </summary>
        public double WindowTop
        {
            get
            {
                
                return this._windowTop;
            }
            set
            {
                this._windowTop = value;
                RaisePropertyChanged("WindowTop");
            }
        }

        /// <summary>
        /// Progress Title
        /// </summary>
        private string _progressTitle;
        /// <summary>
        /// Progress title
        /// </summary>
        public string ProgressTitle
        {
            set
            {
                this._progressTitle = value;
                base.RaisePropertyChanged("ProgressTitle");
            }
            get
            {
                return this._progressTitle;
            }
        }

        /// <summary>
        /// Integer representing progress, increase for actual data, text, bar, etc...
        /// </summary>
        private int _currentProgress;

        /// <summary>
        /// Integer representing progress, increase for actual data, text, bar, etc...
        /// </summary>
        public int CurrentProgress
        {
            get
            {
                return this._currentProgress;
            }
            set
            {
                this._currentProgress = value;
                // Every progress update rebuilds the whole title. A null prefix concatenates as an
                // empty string, so the title then starts with the fixed text. Example: value 12
                // gives the prefix followed by "Verifying config, current frame:12".
                this.ProgressTitle = this._progressTitlePrefix + string.Format("Verifying config, current frame:{0}", value);
                
                base.RaisePropertyChanged("ProgressTitle");
            }
        }

        /// <summary>
        /// flag to see if the process is cancellable
        /// </summary>
        private bool _canCancel = false;

        /// <summary>
        /// Flag to see if the process is cancellable
        /// </summary>
        public bool CanCancel
        {
            get { return this._canCancel; }
        }

        /// <summary>
        /// flag to see if user wants to abort the process
        /// </summary>
        private bool _cancel = false;

        /// <summary>
        /// Flag to see if user wants to abort the process
        /// </summary>
        public bool Cancelled
        {
            get { return this._cancel; }
        }

        /// <summary>
        /// Command to abort the process
        /// </summary>
        private ICommand _processCancelCommand = null;

        /// <summary>
        /// Command to abort the process
        /// </summary>
        public ICommand ProcessCancelCommand
        { 
            get
            {
                // The command is built once on first access and reused afterwards. Its CanExecute
                // reads CanCancel, so a bound cancel button stays disabled while cancelling is not
                // allowed.
                return _processCancelCommand ?? (_processCancelCommand = 
                    new RelayCommand(
                        () => CancelProc(), 
                        () => CanCancel)
                );
            }
        }
        #endregion


        /// <summary>
        /// Timer handler, repositions the window
        /// </summary>
        /// <param name="sender">N/a</param>
        /// <param name="e">N/a</param>
        private void OnTimedEvent(object sender, EventArgs e)
        {
            // Repositions with the same logic as a manual move of the main window.
            this.ProcessWindowMove();
        }

        /// <summary>
        /// Handler for manual repositioning of window
        /// </summary>
        /// <param name="sender">N/a</param>
        /// <param name="e">N/a</param>
        public void mainWindow_LocationChanged(object sender, EventArgs e)
        {
            // Keeps the progress window following the main window when the user moves it.
            this.ProcessWindowMove();
        }

        /// <summary>
        /// Handler for auto-repositioning of window
        /// </summary>
        private void ProcessWindowMove()
        {
            // Needs _mainWindow and _dpiInformation to be set before the first move, or this
            // throws a NullReferenceException. Each call reads the main window's current client
            // rectangle, so the placement follows its latest size and position.
            Common.Helpers.Methods.OsInterop.WindowInfo _wi = this._mainWindow.GetWindowInfo();

            double multiplierX = this._dpiInformation.DpiScaleX;
            double multiplierY = this._dpiInformation.DpiScaleY;

            // Height and width come from the client size times the multipliers, with no DPI
            // factor. Only the position is multiplied.
            WindowHeight = _wi.rcClient.Height * PMConstants.ProgressWindowHeightMultiplier;
            WindowWidth = _wi.rcClient.Width * PMConstants.ProgressWindowWidthMultiplier;
            // Centres the window over the main client area, then scales by DPI. With client Left
            // 100, Width 1000 and a width multiplier of 0.5, the offset is 1000 * 0.5 / 2 = 250,
            // giving 350, and at DpiScaleX 1.5 the result is 525.
            WindowLeft = (_wi.rcClient.Left + (_wi.rcClient.Width * (1 - PMConstants.ProgressWindowWidthMultiplier) / 2)) * multiplierX;
            // Same centring on the vertical axis, scaled by DpiScaleY.
            WindowTop = (_wi.rcClient.Top + (_wi.rcClient.Height * (1 - PMConstants.ProgressWindowHeightMultiplier) / 2)) * multiplierY;
        }

        /// <summary>
        /// Handler for cancel process, set flags to notify
        /// secondary process
        /// </summary>
        private void CancelProc()
        {
            // Checked again here because the command can be executed without going through
            // CanExecute.
            if (!this.CanCancel)
            {
                return;
            }
            this._cancel = true;
            // Raised on the thread that runs the command, so handlers that touch the UI run on
            // that thread.
            OnProcessCancelled();
        }
    }
}
