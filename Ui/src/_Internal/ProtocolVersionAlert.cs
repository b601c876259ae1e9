/*
 * Watches control updates for the server protocol version and warns with a Yes/No dialog when the
 * controls are available and the version is not approximately 2. If the dialog returns true, the
 * main window is closed through the view model's command. OnControlsUpdated looks up each changed
 * ID in a dictionary and starts each mapped action as a new task. A later update that finds the
 * version matching, or the controls unavailable, cancels the open dialog through the shared static
 * cancellation token source.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;

using GalaSoft.MvvmLight.Ioc;

using Ui.Abstract;
using Ui.Core;
using Ui.ViewModels;

using Common.Collections;
using Common.EventArgs;
using static Common.Helpers.Methods.HelperMethods;
using static Common.Helpers.Methods.ExtensionMethods;

using Shared.Models;
using PMID = Shared.Models.PMID;

namespace Ui._Internal
{
    internal class ProtocolVersionAlert : IControlsUpdatedEventSubscriber
    {
        /// <summary>
        /// Set once in the constructor to OnControlsUpdated.
        /// </summary>
        public EventHandler<EventArgs<HashSet<CompositeID>>> ControlsUpdatedEventHandler { get; }

        private readonly PmControls Controls;
        private bool ShowingWarning;
        private static readonly object Locker = new object();
        /// <summary>
        /// Static and replaced for each dialog, so any later call can cancel whichever dialog is
        /// current.
        /// </summary>
        private static CancellationTokenSource WarningCancellationTokenSource = null;
        /// <summary>
        /// Maps each watched ID to the actions run when it changes; the only entry is the server
        /// protocol version.
        /// </summary>
        private readonly Dictionary<CompositeID, Action[]> PMIDsChangedEventActions;

        public ProtocolVersionAlert()
        {
            PMIDsChangedEventActions = new Dictionary<CompositeID, Action[]>()
            {
                {PMID.ServerProtocolVersion, new Action[] { WarnOnVersionMismatch } },
            };
            ControlsUpdatedEventHandler = OnControlsUpdated;
            Controls = SimpleIoc.Default.GetInstance<PmControls>();
        }

        private void OnControlsUpdated(object sender, EventArgs<HashSet<CompositeID>> e)
        {
            // Unmapped IDs are skipped, and each action runs as its own task, so this handler
            // never waits on a dialog.
            foreach (var s in e.Data)
            {
                if (PMIDsChangedEventActions.ContainsKey(s))
                {
                    foreach (var a in PMIDsChangedEventActions[s])
                    {
                        StartNewTask(a);
                    }
                }
            }
        }

        private void WarnOnVersionMismatch()
        {
            // Compared approximately because the value is a double, so a reported 2.0 counts as
            // matching.
            bool versionMatches = Controls.GetValue(PMID.ServerProtocolVersion).IsApproximatelyEqual(2d);

            // While a dialog is open, an update only dismisses it once the mismatch is gone; it
            // never opens a second dialog.
            if (ShowingWarning)
            {
                if (!Controls.Available || versionMatches)
                {
                    WarningCancellationTokenSource?.Cancel();
                }
                return;
            }

            if (versionMatches || !Controls.Available)
            {
                return;
            }

            lock (Locker)
            {
                ShowingWarning = true;
                try
                {
                    WarningCancellationTokenSource = new CancellationTokenSource();
                    if (ShowMessageDialog(Application.Current.FindResource(1) as string,
                        Application.Current.FindResource(2) as string,
                        MessageButtons.YesNo,
                        MessageBoxImage.Warning,
                        WarningCancellationTokenSource.Token))
                    {
                        // Run on the dispatcher thread because this method runs on a background
                        // task.
                        RunInDispatcherThread(() => SimpleIoc.Default.GetInstance<MainWindowViewModel>().CloseMainWindowCommand.Execute(null));
                    }
                }
                finally
                {
                    // Reset in finally so the warning can show again whether the dialog returns or
                    // throws.
                    ShowingWarning = false;
                }
            }
        }
    }
}
