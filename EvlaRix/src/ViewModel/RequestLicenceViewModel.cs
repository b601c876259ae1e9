/*
 * View model for the licence request dialog. OkCmd raises CloseRequested with a true result, and
 * NavigateToSiteCmd opens a hyperlink's target. ParentWindowDataContext resolves
 * LicManagerViewModel from the default SimpleIoc container on each read instead of storing it.
 */
using Common;
using Common.ExtensionMethods;
using Common.Helpers.Methods;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using EvlaRix.Model;
using EvlaRix.Resources;
using EvlaRix.ViewModel;
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Navigation;
using Wpf.DialogService.Abstract;
using Wpf.DialogService.EventArgs;

namespace EvlaRix.ViewModel
{
    public class RequestLicenceViewModel : ViewModelBase, IDialogRequestClose
    {
        #region Events
        public event EventHandler<DialogCloseRequestedEventArgs> CloseRequested;
        protected virtual void OnCloseRequested(DialogCloseRequestedEventArgs e) => CloseRequested?.Invoke(this, e);
        #endregion

        #region Commands
        public ICommand OkCmd { get; }
        public ICommand NavigateToSiteCmd { get; }
        #endregion

        #region Properties
        public LicManagerViewModel ParentWindowDataContext => SimpleIoc.Default.GetInstance<LicManagerViewModel>();
        #endregion

        public RequestLicenceViewModel()
        {
            // The true result travels in DialogCloseRequestedEventArgs to whatever handler is
            // subscribed to CloseRequested.
            OkCmd = new RelayCommand(() => OnCloseRequested(new DialogCloseRequestedEventArgs(true)));
            NavigateToSiteCmd = new RelayCommand<RequestNavigateEventArgs>(NavigateToSite);
        }

        public override void Cleanup() => base.Cleanup();

        /// <summary>
        /// Starts the link's absolute URI as a process through HelperMethods.StartNewTask. Handled
        /// is set in finally, so it is set even when starting the process throws.
        /// </summary>
        private static void NavigateToSite(RequestNavigateEventArgs e)
        {
            HelperMethods.StartNewTask(() =>
            {
                try
                {
                    System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(e.Uri.AbsoluteUri));
                }
                finally { e.Handled = true; }
            }, null);
        }
    }
}
