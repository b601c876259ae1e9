/*
 * Runs a background loop that, after each pause, has the dispatcher scan the application's open
 * windows and subscribe to Closed on each owned window that is neither tracked yet nor excluded.
 * When a tracked window closes, its handler unsubscribes, forgets the window's hash and activates
 * the owner, or the main window when the owner is null. Exclusions are set per window or per
 * window type, and the scan unhooks any tracked window that has since become excluded. Start and
 * Stop share the stop flag and the thread reference with the loop.
 */
#region using

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using Common.Helpers.Methods;
using Ui.Helpers;

#endregion

namespace Ui.Helpers.Methods
{
    /// <summary>
    /// watches owned windows and activates their owner (or the main window) again when they are closed
    /// </summary>
    internal sealed class OwnerWindowActivator
    {
        private static readonly Lazy<OwnerWindowActivator> _instance = new Lazy<OwnerWindowActivator>(() => new OwnerWindowActivator()); //lazy instantiation (thread safe)
        /// <summary>
        /// Run loops only while this points at the running thread, so clearing or replacing it ends
        /// an older loop after its current pass.
        /// </summary>
        private object _thread;
        private bool _stopRequested;
        private bool _isRunning;
        private int _pauseTime;

        /// <summary>
        /// Hash codes of windows whose Closed event has OnWindowClosed attached, so each window
        /// gets at most one subscription.
        /// </summary>
        private readonly HashSet<int> _trackedWindowHashes = new HashSet<int>();
        private readonly HashSet<Window> _ignoredWindows = new HashSet<Window>();
        private readonly HashSet<Type> _ignoredWindowTypes = new HashSet<Type>();

        private OwnerWindowActivator()
        {
        }

        public static OwnerWindowActivator Instance
        {
            get { return _instance.Value; }
        }
        public bool IsRunning { get { return _isRunning; } }
        public void Start()
        {
            Start(100);
        }
        /// <summary>
        /// start the window watcher
        /// </summary>
        /// <param name="pauseTime">pause time in milliseconds</param>
        public void Start(int pauseTime)
        {
            // Calling Start again while running changes nothing, not even the pause time, until
            // Stop is called.
            if (IsRunning) return;
            SetPauseTime(pauseTime);
            _stopRequested = false;
            _isRunning = true;
            // A background thread does not keep the process alive at exit.
            var thread = new Thread(Run) { Name = GetString(89324), IsBackground = true };
            _thread = thread;
            ((Thread)_thread).Start();
        }
        public void IgnoreWindow(Window window)
        {
            if (window == null) throw new ArgumentNullException(GetString(89364));
            if (_ignoredWindows.Contains(window))
                return;
            _ignoredWindows.Add(window);
        }
        public void IgnoreWindowType(Type windowBasedType)
        {
            // IsWindowType accepts Window itself or any subclass, and any other type throws.
            if (!IsWindowType(typeof(Window), windowBasedType))
                throw new ArgumentException(GetString(89380), GetString(89450));
            if (_ignoredWindowTypes.Contains(windowBasedType)) return;
            _ignoredWindowTypes.Add(windowBasedType);
            // Single entries whose exact type is now ignored become redundant; entries of
            // subclasses stay, because the comparison is by exact type.
            _ignoredWindows.RemoveWhere(w => w.GetType() == windowBasedType);
        }
        public void StopIgnoringWindow(Window window)
        {
            if (window == null) throw new ArgumentNullException(GetString(89364));
            _ignoredWindows.Remove(window);
        }
        public void StopIgnoringWindowType(Type windowBasedType)
        {
            if (!IsWindowType(typeof(Window), windowBasedType))
                throw new ArgumentException(GetString(89380), GetString(89450));
            // Windows that were removed from the single-window set when the type was ignored are
            // not added back here.
            _ignoredWindowTypes.Remove(windowBasedType);
        }
        private void SetPauseTime(int pauseTime)
        {
            // Example: Start(0) or Start(-5) gives a 10 ms pause.
            if (pauseTime < 10) pauseTime = 10;
            _pauseTime = pauseTime;
        }
        public void Stop()
        {
            if (!_isRunning) return;
            _isRunning = false;
            _stopRequested = true;
            var thread = (Thread)_thread;
            _thread = null;
            // Stop joins the old thread in a task so the caller, possibly the UI thread, does not
            // block on Join while the loop waits on the dispatcher.
            HelperMethods.StartNewTask(() => thread.Join(), null);
        }
        private void Run()
        {
            try
            {
                // The identity check matters after a quick Stop then Start: _stopRequested is
                // false again, but _thread now points at the new thread, so the old loop exits.
                while (!_stopRequested && ReferenceEquals(_thread, Thread.CurrentThread))
                {
                    // CheckWindows reads Application.Current.Windows, so it is handed to the
                    // dispatcher helper instead of running on this thread.
                    UtilityMethods.RunInDispatcherThread(CheckWindows);
                    Thread.Sleep(_pauseTime);
                }
            }
            catch (Exception exception)
            {
                // Stop only queues the Join, so it does not Join this same thread from within
                // itself.
                if (ReferenceEquals(_thread, Thread.CurrentThread)) Stop();
                // The exception is only written to standard error and not rethrown, so the watcher
                // thread ends.
                Console.Error.WriteLine(exception);
            }
        }
        private void OnWindowClosed(object sender, EventArgs e)
        {
            var window = sender as Window;
            // Unsubscribing first means this handler runs once per close, and a later scan could
            // subscribe again only if the window were still listed.
            if (window != null) window.Closed -= OnWindowClosed;
            else return;
            var hash = window.GetHashCode();
            _trackedWindowHashes.Remove(hash);
            // The owner is read at close time; MainWindow may also be null, which the null check
            // below covers.
            var owner = window.Owner ?? Application.Current.MainWindow;
            UtilityMethods.RunInDispatcherThread(() =>
            {
                if (owner != null) owner.Activate();
            });
        }
        private void CheckWindows()
        {
            // The list is copied into an array first, so the handlers and set changes below do not
            // alter what is being looped over.
            Window[] windows = Application.Current.Windows.OfType<Window>().ToArray();
            for (int index = 0; index < windows.Length; index++)
            {
                Window window = windows[index];
                int hash = window.GetHashCode();
                // The match is on the exact runtime type, so subclasses of an ignored type are
                // still tracked.
                if (_ignoredWindowTypes.Contains(window.GetType()))
                {
                    if (_trackedWindowHashes.Contains(hash))
                    {
                        window.Closed -= OnWindowClosed;
                        _ignoredWindows.Remove(window);
                        _trackedWindowHashes.Remove(hash);
                    }
                    continue;
                }
                if (_ignoredWindows.Contains(window))
                {
                    if (_trackedWindowHashes.Contains(hash))
                    {
                        window.Closed -= OnWindowClosed;
                        _trackedWindowHashes.Remove(hash);
                    }
                    continue;
                }
                // Windows without an owner are skipped; one that gains an owner later is picked up
                // on a following scan.
                if (window.Owner == null) continue;
                if (_trackedWindowHashes.Contains(hash)) continue;
                window.Closed += OnWindowClosed;
                _trackedWindowHashes.Add(hash);
            }
        }
        private static bool IsWindowType(Type baseType, Type type)
        {
            // Example: (Window, Window) gives true and (Window, typeof(string)) gives false.
            return type.IsSubclassOf(baseType) || type == baseType;
        }
        private static string GetString(int id)
        {
            return (string)MDKNOLMJIHAOOGKIBPAGIKFJHEMIPPOMFLDL.OBFMIKMJHHLBMPKGNFOFNCICLKNEKPMBHPBE.DNAHBJHLODABAAGAOBNAGFHGEJPDNLFCAIFG(id);
        }
    }
}
