using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using ProtectionRuntime;
using Shared;
using Shared.Core;
using Ui.Helpers;
using Ui.Models;
using Ui.Views.ChildWindows;

namespace Ui.Views
{
   /// <summary>
   /// Central repository for all <see cref="Window"/> instances in the system.
   /// This class acts as a central repository for all windows.
   /// This allows us to easily call to close all open windows in the case 
   /// of an unrecoverable issue in the system.
   /// </summary>
   public sealed class WindowManager
   {
      #region Singleton implementation

      /// <summary>
      /// Lazy gives thread-safe, one-time construction on first access.
      /// </summary>
      private static readonly Lazy<WindowManager> Lazy =
         new Lazy<WindowManager>(() => new WindowManager());

      public static WindowManager Instance { get { return Lazy.Value; } }

      #endregion

      public readonly Guid Token;
      private readonly List<Window> _windows;
      private CancellationTokenSource _connectionError;

      private WindowManager()
      {
         #region Create a unique token to register for messages specific to this instance

         Token = Guid.NewGuid();

         #endregion

         _windows = new List<Window>();

         #region Allow user to tell the system to hold off on unnecessary processing

         // Only senders that pass this instance's Token reach this handler; other BusyMessage
         // traffic is ignored.
         Messenger.Default.Register<BusyMessage>(this, Token,
            msg => UtilityMethods.RunInDispatcherThread(() => 
            {
               var token = Guid.NewGuid();

               var window = new SystemIsBusyWindow(tag: token, 
                                                   captionResourceKey: msg.CaptionResKey, 
                                                   messageResKey: msg.MessageResKey)
                                            {
                                               Owner = msg.Owner ?? Application.Current.MainWindow
                                            };

               #region Use CancellationToken to terminate prematurely and allow the consuming thread to continue

               // When the cancellation token fires, CloseWindow receives the busy window as its
               // state; if the token is already cancelled, the callback runs at once, which is why
               // the window is added to _windows only after this line runs.
               msg.CloseTrigger.Register(CloseWindow, state: window);

               #endregion

               _windows.Add(window);

               Logger.LogMessage(string.Format(format: StringResourcesManager.Instance
                                                                     .GetString(key: 190484),
                                               arg0: token),
                                 level: Logger.Level.Debug,
                                 label: string.Empty);

               window.Show();
            }));

         #endregion
      }

      #region Implementation methods

      private void CloseWindow(object state)
      {
         // The cancellation callback can fire on any thread, so closing and list changes are
         // marshalled to the UI thread.
         UtilityMethods.RunInDispatcherThread(() =>
         {
            // The state is always the window registered above; the null check only guards other
            // callers.
            var window = state as Window;

            if (window == null)
               return;

            window.Close();

            Logger.LogMessage(string.Format(format: StringResourcesManager.Instance
                                                                  .GetString(key: 190548),
                                            arg0: window.Tag),
                              level: Logger.Level.Debug,
                              label: string.Empty);

            _windows.Remove(item: window);
         });
      }

      /// <summary>
      /// Shows that the connection to the controller is lost, in a busy window of this manager,
      /// until <see cref="HideConnectionError"/> closes it. A second call while it is shown does nothing.
      /// </summary>
      public void ShowConnectionError()
      {
         var connectionError = new CancellationTokenSource();
         if (Interlocked.CompareExchange(ref _connectionError, connectionError, null) != null)
            return;

         // Sent from the dispatcher, so the link's thread that reports the loss does not wait for the window.
         Application.Current?.Dispatcher.BeginInvoke(new Action(() =>
            Messenger.Default.Send(new BusyMessage("ControllerConnectionLost", "ControllerNotConnected", null, connectionError.Token), Token)));
      }

      /// <summary>
      /// Called when the connection to the controller is back: closes the connection error, if shown.
      /// </summary>
      public void HideConnectionError()
      {
         Interlocked.Exchange(ref _connectionError, null)?.Cancel();
      }

      public void CloseAll()
      {
         UtilityMethods.RunInDispatcherThread(() =>
         {
            Logger.LogMessage(string.Format(format: StringResourcesManager.Instance
                                                                  .GetString(key: 89222),
                                            arg0: _windows.Count),
                              level: Logger.Level.Debug,
                              label: string.Empty);

            // Closing a window here does not remove it from _windows, so entries remain listed
            // after CloseAll; only CloseWindow removes them. The Closed handler must not remove
            // from the list during this loop, or the enumeration throws.
            foreach (var window in _windows)
               window.Close();
         });
      }

      #endregion
   }
}
