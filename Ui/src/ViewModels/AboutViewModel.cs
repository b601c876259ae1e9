/*
 * Supplies the data and commands for a dialog that shows the executing assembly's version and a
 * support e-mail address read from PmControls client settings. The navigate command expects the
 * view's RequestNavigateEventArgs as its parameter. It logs the target URI and passes the absolute
 * URI to Process.Start, logging any exception. The close command raises CloseRequested with a
 * false result, which a listener subscribed through IDialogRequestClose receives. PmControls is
 * resolved from SimpleIoc.Default in the constructor, so it must be registered before this view
 * model is created.
 */
using GalaSoft.MvvmLight;
using System;
using System.Diagnostics;
using System.Windows.Input;
using Common.Helpers.Methods;
using Shared.Core;
using System.Windows.Navigation;
using Wpf.DialogService.Abstract;
using EventArgs = Wpf.DialogService.EventArgs.DialogCloseRequestedEventArgs;
using Ui.Core;

namespace Ui.ViewModels
{
    public class AboutViewModel: ViewModelBase, IDialogRequestClose
    {
        #region Events
        public event System.EventHandler<EventArgs> CloseRequested;
        /// <summary>
        /// Raises CloseRequested only when at least one handler is attached, because invoking the
        /// null delegate would throw.
        /// </summary>
        protected void OnCloseRequested(EventArgs e)
        {
            if (CloseRequested != null)
                CloseRequested(this, e);
        }
        #endregion


        #region Fields
        private readonly ICommand navigateToSiteCmd;
        private readonly ICommand closeCmd;
        private readonly Version version;
        private readonly PmControls pmControls;
        #endregion


        #region Properties
        public ICommand NavigateToSiteCmd { get { return navigateToSiteCmd; } }
        public ICommand CloseCmd { get { return closeCmd; } }
        public Version Version { get { return version; } }
        /// <summary>
        /// Rebuilt on each read by prefixing SupportAddress with the mailto scheme, so it follows
        /// the current setting.
        /// </summary>
        public Uri MailtoSupportAddress { get { return new Uri(String.Format("mailto:{0}", SupportAddress)); } }
        public string SupportAddress { get { return pmControls.ClientSettings.System.SupportEmailAddress; } }
        #endregion


        #region Constructor
        /// <summary>
        /// Shows the version of the running program and the configured support address.
        /// </summary>
        public AboutViewModel()
        {
            navigateToSiteCmd = new GalaSoft.MvvmLight.Command.RelayCommand<object>(ExecuteNavigateToSiteCmd);
            closeCmd = new GalaSoft.MvvmLight.Command.RelayCommand(ExecuteCloseCmd);
            // The version of the assembly containing this code, read once at construction.
            version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            pmControls = GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<PmControls>();
        }
        #endregion


        #region Methods
        private static void ExecuteNavigateToSiteCmd(object parameter)
        {
            // This is a direct cast, so a parameter of any other type throws InvalidCastException
            // before any task starts.
            var e = (RequestNavigateEventArgs)parameter;
            HelperMethods.StartNewTask(() =>
            {
                Logger.LogMessage(String.Format("Opening {0}", e.Uri.AbsoluteUri), Logger.Level.Info, "");
                try
                {
                    // A failure to start is logged rather than rethrown, and the finally block
                    // marks the navigation handled in either case.
                    Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri));
                }
                catch (Exception ex)
                {
                    Logger.Log(ex, Logger.Level.Error, "");
                }
                finally
                {
                    e.Handled = true;
                }
            }, null);
        }

        private void ExecuteCloseCmd()
        {
            // A false result marks a close through this command.
            OnCloseRequested(new EventArgs(false));
        }
        #endregion


        #region Event Handlers
        #endregion
    }
}
