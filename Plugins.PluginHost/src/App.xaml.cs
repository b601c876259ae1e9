/*
 * Hosts a single plugin in its own WPF process. The constructor hooks process-wide exception
 * handlers first. ApplicationStartup then reads the command line, settles on a working directory
 * and creates it, points logging into it, and hands the plugin path and endpoint to
 * PluginStarterCore.ActivatePlugin. Each failure path shows a message box and schedules
 * AppShutdown.Start through HelperMethods.RunInDispatcherThread instead of throwing. The exception
 * handlers log everything but request shutdown only for critical cases, and on exit the instance
 * disposes itself, which disposes the starter core.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Diagnostics;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Threading;
using Common.Helpers;
using Common.Helpers.Methods;
using Shared.Abstract;
using Shared.Core;
using Shared.Constants;
using Common.Constants;
using Shared.Helpers;
using Plugins.PluginHost.Constants;
using Plugins.PluginHost.Core;

namespace Plugins.PluginHost
{
    public sealed partial class App : Application, IDisposable
    {      
        /// <summary>
        /// Stays null if startup stops before the core is created; Dispose copes with that through
        /// a null-conditional call.
        /// </summary>
        private PluginStarterCore _starterCore = null;
        /// <summary>
        /// Shown in error messages until a successful activation replaces it with the plugin's own
        /// name.
        /// </summary>
        private string _pluginName = "Plugin";

        public App()
        {
            // Hooked in the constructor so that failures during startup itself already reach the
            // logging handlers.
            AppDomain.CurrentDomain.UnhandledException += UnhandledExceptionHandler;
            TaskScheduler.UnobservedTaskException += UnhandledUnobservedTaskExceptionHandler;
            // Captures the dispatcher of the current thread for MvvmLight; this is done here
            // because the constructor runs on the UI thread.
            DispatcherHelper.Initialize();
            AddBindingErrorDebugListener();
        }

        private void ApplicationStartup(object sender, StartupEventArgs e)
        {
            var args = e.Args;

            // Only the first argument is checked here; the named parameters are read later, inside
            // the outer try.
            if(args.Length == 0 || String.IsNullOrEmpty(args[0]))
            {
                MessageBox.Show("No valid plugin provided!", "No plugin", MessageBoxButton.OK);
                // Shutdown is queued on the dispatcher rather than called inline, and the return
                // keeps the rest of startup from running.
                HelperMethods.RunInDispatcherThread(AppShutdown.Start);

                return;
            }

            try
            {
                // The lambda below captures this counter, so each argument prints as "index)
                // value"; two arguments a and b give "0) a;" and "1) b" on separate lines.
                var paramId = 0;
                Console.WriteLine($"Try to parse command line arguments: {Environment.NewLine}" +
                                  $"{String.Join($";{ Environment.NewLine}", args.Select(arg => $"{paramId++}) {arg}"))}");
                var parser = new CmdLineParser(args);

                // Without the working-directory argument the shared default profile directory is
                // used; either way, environment variables such as %APPDATA% are expanded first.
                var workingDirectory = parser.Params.TryGetValue(CommonSharedConstants.WorkingDirectoryArg, out string directory) 
                    ? Environment.ExpandEnvironmentVariables(directory)
                    : Environment.ExpandEnvironmentVariables(SharedConstants.DefaultPluginsProfileDirectory);

                try
                {
                    // CreateDirectory also builds missing parent folders. A failure here ends the
                    // app before logging is configured, so it appears only in the message box.
                    if (!Directory.Exists(workingDirectory)) Directory.CreateDirectory(workingDirectory);
                }
                catch (Exception)
                {
                    MessageBox.Show($"Unable to create working directory at path: {workingDirectory}. The application will be closed");
                    HelperMethods.RunInDispatcherThread(AppShutdown.Start);
                    return;
                }
                
                Console.WriteLine($"Current working directory: {workingDirectory}");
                // Logging is configured only once the directory exists, and all later log output
                // goes to its log subfolder.
                Logger.PrepareLoggingConfiguration(Path.Combine(workingDirectory, CommonSharedConstants.DefaultLogFolder));
                Logger.LogMessage("+++++++++++++++++++++++++++++++++++++++++++++++++++++++++++", Logger.Level.Debug, PluginStarterConstants.PluginStarterLabel);
                Logger.LogMessage("Plugin host initialized", Logger.Level.Info, PluginStarterConstants.PluginStarterLabel);
                Logger.LogMessage("+++++++++++++++++++++++++++++++++++++++++++++++++++++++++++", Logger.Level.Debug, PluginStarterConstants.PluginStarterLabel);
                Logger.LogMessage("Arguments was parsed", Logger.Level.Info, PluginStarterConstants.PluginStarterLabel);

                // Read by indexer rather than TryGetValue, so unlike the working directory the
                // plugin path and endpoint have no fallback.
                string pluginPath = parser.Params[SharedConstants.PluginPathArg];
                Logger.LogMessage($"pluginPath = {pluginPath}", Logger.Level.Info, PluginStarterConstants.PluginStarterLabel);
                
            
                string endpointString = parser.Params[SharedConstants.EndpointArg];
                Logger.LogMessage($"endpoint = {endpointString}", Logger.Level.Info, PluginStarterConstants.PluginStarterLabel);
                
                
                _starterCore = new PluginStarterCore();

                Logger.LogMessage($"PluginStarterCore instance created: {_starterCore != null}", Logger.Level.Info, PluginStarterConstants.PluginStarterLabel);

                Logger.LogMessage("Try to activate plugin", Logger.Level.Info, PluginStarterConstants.PluginStarterLabel);

                // ActivatePlugin reports failure by returning false rather than throwing, which
                // leads to the else branch and shutdown.
                if(_starterCore.ActivatePlugin(pluginPath, endpointString, workingDirectory))
                {
                    Logger.LogMessage("Plugin activated", Logger.Level.Info, PluginStarterConstants.PluginStarterLabel);
                    // The name is taken only after activation succeeds, so a failure earlier in
                    // startup still reports the default name.
                    _pluginName = _starterCore.Plugin.Name;
                }
                else
                {
                    Logger.LogMessage("Unable to activate plugin! AppShutdown.Start called", Logger.Level.Info, PluginStarterConstants.PluginStarterLabel);
                    HelperMethods.RunInDispatcherThread(AppShutdown.Start);
                }
            }
            catch(Exception exception)
            {
                Logger.Log(exception, Logger.Level.Error, String.Empty);
                MessageBox.Show($"{_pluginName} loading error!", "Plugin error", MessageBoxButton.OK);
                HelperMethods.RunInDispatcherThread(AppShutdown.Start);
            }                       
        }

        private void ApplicationExit(object sender, ExitEventArgs e)
        {
            Dispose();
        }

        private void UnhandledExceptionHandler(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject is typed as object, so a payload that is not an Exception leaves
            // this null.
            var exception = e.ExceptionObject as Exception;
            
            Logger.Log(exception, Logger.Level.Error, PluginStarterConstants.PluginStarterLabel);

            // Returns only when the exception is neither critical nor terminating; a terminating
            // exception gets the message and shutdown request even if it is not critical.
            if(!Logger.IsCritical(exception) && !e.IsTerminating)
            {
                return;
            }

            MessageBox.Show($"Critical error occured in {_pluginName}. Shutting it down.", "Plugin error", MessageBoxButton.OK);

            HelperMethods.RunInDispatcherThread(AppShutdown.Start);
        }

        private void UnhandledUnobservedTaskExceptionHandler(object sender, UnobservedTaskExceptionEventArgs e)
        {
            var exception = e.Exception;
            
            Logger.Log(exception, Logger.Level.Error, PluginStarterConstants.PluginStarterLabel);

            // Critical task exceptions stay unobserved and trigger shutdown; all others are marked
            // observed, so the runtime does not treat them as unhandled.
            if (Logger.IsCritical(exception))
            {
                MessageBox.Show($"Critical error occured in {_pluginName}. Shutting it down.", "Plugin error", MessageBoxButton.OK);

                HelperMethods.RunInDispatcherThread(AppShutdown.Start);
            }
            else
                e.SetObserved();
        }

        private void Application_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            var exception = e.Exception;

            // Marked handled before anything else, so the dispatcher keeps running for every
            // exception and only critical ones lead to shutdown.
            e.Handled = true;

            Logger.Log(exception, Logger.Level.Error, PluginStarterConstants.PluginStarterLabel);

            if (!Logger.IsCritical(exception))
                return;

            MessageBox.Show($"Critical error occured in {_pluginName}. Shutting it down.", "Plugin error", MessageBoxButton.OK);

            HelperMethods.RunInDispatcherThread(AppShutdown.Start);
        }

        static void AddBindingErrorDebugListener()
        {
            // Sends WPF data-binding trace output to a DebugTraceListener; the Error level keeps
            // warnings and informational binding messages out.
            PresentationTraceSources.DataBindingSource.Listeners.Add(new DebugTraceListener());

            PresentationTraceSources.DataBindingSource.Switch.Level = SourceLevels.Error;
        }

        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                _starterCore?.Dispose();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
