using System;
using System.Resources;
using System.Text;
using System.Windows;
using NLog;
using NLog.Config;
using NLog.Layouts;
using NLog.Targets;
using NLog.Targets.Wrappers;
using Shared.Constants;
using Common.Helpers.Methods;

namespace Shared.Core
{
    public static class Logger
    {
        #region LOGGING_IMPLEMENTATION
        /// <summary>
        /// Minimum allowed log level
        /// </summary>
        private static readonly LogLevel MinLogLevel = LogLevel.Debug;
        /// <summary>
        /// Logger instance
        /// </summary>
        private static readonly global::NLog.Logger LoggerInternal = LogManager.GetCurrentClassLogger();

        #region LOGGING_PATH_AND_NAMES_CONSTANTS

        /// <summary>
        /// Archive folder name
        /// </summary>
        private const string ArchiveFolderName = "Archive/";
        /// <summary>
        /// Archievefolder warnings folder name
        /// </summary>
        private const string ArchiveWarningsFolderName = "ArchiveWarnings/";
        /// <summary>
        /// Target log file name for all informational messages
        /// </summary>
        private const string CurrentLogFileName = "current.txt";
        /// <summary>
        ///  Target log file name for warnings and errors
        /// </summary>
        private const string WarningsLogFileName = "warnings.txt";
        /// <summary>
        /// Target archive log file name
        /// </summary>
        private const string ArchiveLogFileNameTemplate = "{#}.txt";
        /// <summary>
        /// Target archive warnings log file name
        /// </summary>
        private const string ArchiveWarningsLogFileNameTemplate = "{#}.warnings.txt";

        /// <summary>
        /// The ${specialfolder} token is left for NLog to expand when it writes, not resolved here.
        /// </summary>
        private static readonly string DefaultLogFolder = string.Format("${{specialfolder:folder=LocalApplicationData}}/{0}/{1}/Client/Logs/", SharedConstants.CompanyName, SharedConstants.SoftwareName);
        #endregion

        private static bool _loggingConfigInitialized = false;
        private static readonly object LogLock = new object();
        /// <summary>
        /// Initialize logging configuration: log levels and file containers
        /// </summary>
        /// <param name="customLogDir">Optional log folder; the default folder is used when empty</param>
        public static void PrepareLoggingConfiguration(string customLogDir = null)
        {
            lock (LogLock)
            {
                // A custom folder is joined directly with the file names, so it must end in a
                // separator.
                var logFolder = string.IsNullOrWhiteSpace(customLogDir) ? DefaultLogFolder : customLogDir;

                // Only the first call configures logging; a later call with a different folder
                // changes nothing.
                if (_loggingConfigInitialized)
                {
                    return;
                }

                #region CONSTANTS_SPECIFIC_FILE_TARGET
                // Rolls current.txt daily into Archive/ with dd_MM_yyyy names and keeps 10
                // archives.
                var infoTarget = new FileTarget
                {
                    Name = "file",
                    FileName = logFolder + CurrentLogFileName,
                    Layout = "${longdate} ${uppercase:${level}} ${message}",
                    ArchiveFileName = logFolder + ArchiveFolderName + ArchiveLogFileNameTemplate,
                    ArchiveEvery = FileArchivePeriod.Day,
                    ArchiveNumbering = ArchiveNumberingMode.Date,
                    ArchiveDateFormat = "dd_MM_yyyy",
                    MaxArchiveFiles = 10,
                    Encoding = Encoding.UTF8
                };
                // Same daily archive scheme as the info target, for warnings.txt and
                // ArchiveWarnings/.
                var warnsTarget = new FileTarget
                {
                    Name = "fileWarnings",
                    FileName = logFolder + WarningsLogFileName,
                    Layout = "${longdate} ${uppercase:${level}} ${message}",
                    ArchiveFileName = logFolder + ArchiveWarningsFolderName + ArchiveWarningsLogFileNameTemplate,
                    ArchiveEvery = FileArchivePeriod.Day,
                    ArchiveNumbering = ArchiveNumberingMode.Date,
                    ArchiveDateFormat = "dd_MM_yyyy",
                    MaxArchiveFiles = 10,
                    Encoding = Encoding.UTF8
                };
                // Buffers up to 5000 entries; new entries beyond that are dropped rather than
                // blocking callers.
                var infoAsyncTarget = new AsyncTargetWrapper()
                {
                    WrappedTarget = infoTarget,
                    QueueLimit = 5000,
                    OverflowAction = AsyncTargetWrapperOverflowAction.Discard
                };
                var warnsAsyncTarget = new AsyncTargetWrapper()
                {
                    WrappedTarget = warnsTarget,
                    QueueLimit = 5000,
                    OverflowAction = AsyncTargetWrapperOverflowAction.Discard
                };
                // The rules point at the plain file targets, so log calls write to the files
                // directly on the caller's thread.
                var rule1 = new LoggingRule("*", MinLogLevel, infoTarget);
                // Warnings and above go to both files, since rule1 also matches them.
                var rule2 = new LoggingRule("*", LogLevel.Warn, warnsTarget);
                var config = new LoggingConfiguration();
                config.AddTarget("asyncFile", infoAsyncTarget);
                config.AddTarget("asyncFileWarnings", warnsAsyncTarget);
                config.LoggingRules.Add(rule1);
                config.LoggingRules.Add(rule2);
                // Assigning the configuration applies it to all loggers at once.
                LogManager.Configuration = config;
                #endregion

                _loggingConfigInitialized = true;
            }
        }

        /// <summary>
        /// Determines whether or not the exception is critical and should be rethrown
        /// </summary>
        /// <param name="ex">Exception to investigate</param>
        /// <returns></returns>
        public static bool IsCritical(Exception ex)
        {
            if (ex is OutOfMemoryException)
            {
                return true;
            }
            if (ex is AppDomainUnloadedException)
            {
                return true;
            }
            if (ex is BadImageFormatException)
            {
                return true;
            }
            if (ex is CannotUnloadAppDomainException)
            {
                return true;
            }
            if (ex is InvalidProgramException)
            {
                return true;
            }
            return false;
        }
        #endregion

        #region LOGGING_INTERFACE

        public enum Level
        {
            Trace,
            Debug,
            Info,
            Warn,
            Error,
            Fatal,

            /// <summary>
            /// Other spellings callers use for the same levels.
            /// </summary>
            TRACE = Trace,
            DEBUG = Debug,
            INFO = Info,
            WARN = Warn,
            Warning = Warn,
            ERROR = Error,
            Exception = Error
        }

        /// <summary>
        /// Logging interface: log the message with the specified level and optional label
        /// </summary>
        /// <param name="message">Message to log</param>
        /// <param name="level">Level of log message to use</param>
        /// <param name="label">Optional label for convinience</param>
        public static void LogMessage(string message, Level level, string label = "")
        {
            // Any Level value outside the listed ones maps to Fatal.
            LogLevel actual = GetActualLogLevel(level);

            if (!string.IsNullOrEmpty(label))
            {
                // E.g. label "Init", message "done" gives "Init: done".
                message = string.Format("{0}: {1}", label, message);
            }
            LoggerInternal.Log(actual, message);
        }

        /// <summary>
        /// Logging interface: log a trace message
        /// </summary>
        /// <param name="message">Message to log</param>
        public static void LogTrace(string message)
        {
            LogMessage(message, Level.Trace);
        }

        /// <summary>
        /// Logging interface: log a trace message with label
        /// </summary>
        /// <param name="message">Message to log</param>
        /// <param name="prefix">Message label</param>
        public static void LogTrace(string message, string prefix)
        {
            LogMessage(message, Level.Trace, prefix);
        }

        /// <summary>
        /// Logging interface: log a debug message
        /// </summary>
        /// <param name="message">Message to log</param>
        public static void LogDebug(string message)
        {
            LogMessage(message, Level.Debug);
        }

        /// <summary>
        /// Logging interface: log a debug message with label
        /// </summary>
        /// <param name="message">Message to log</param>
        /// <param name="prefix">Message label</param>
        public static void LogDebug(string message, string prefix)
        {
            LogMessage(message, Level.Debug, prefix);
        }

        /// <summary>
        /// Logging interface: log a info message
        /// </summary>
        /// <param name="message">Message to log</param>
        public static void LogInfo(string message)
        {
            LogMessage(message, Level.Info);
        }

        /// <summary>
        /// Logging interface: log a info message with label
        /// </summary>
        /// <param name="message">Message to log</param>
        /// <param name="prefix">Message label</param>
        public static void LogInfo(string message, string prefix)
        {
            LogMessage(message, Level.Info, prefix);
        }

        /// <summary>
        /// Logging interface: log a warning message
        /// </summary>
        /// <param name="message">Message to log</param>
        public static void LogWarn(string message)
        {
            LogMessage(message, Level.Warn);
        }

        /// <summary>
        /// Logging interface: log a warning message with label
        /// </summary>
        /// <param name="message">Message to log</param>
        /// <param name="prefix">Message label</param>
        public static void LogWarn(string message, string prefix)
        {
            LogMessage(message, Level.Warn, prefix);
        }

        /// <summary>
        /// Error and Fatal have no shortcut method; use LogMessage or Log with the level.
        /// </summary>
        private static LogLevel GetActualLogLevel(Level level)
        {
            switch (level)
            {
                case Level.Trace:
                    return LogLevel.Trace;
                case Level.Debug:
                    return LogLevel.Debug;
                case Level.Info:
                    return LogLevel.Info;
                case Level.Warn:
                    return LogLevel.Warn;
                case Level.Error:
                    return LogLevel.Error;
                default:
                    return LogLevel.Fatal;
            }
        }


        /// <summary>
        /// Logging interface: log an exception with the specified level and optional label
        /// </summary>
        /// <param name="ex">Exception to log</param>
        /// <param name="label">Optional label for convinience</param>
        /// <param name="level">Level of log message to use</param>
        public static void Log(Exception ex, Level level = Level.Error, string label = "")
        {
            LogLevel actual = GetActualLogLevel(level);
            string customInfo = string.Empty;
            if (ex is OutOfMemoryException)
            {
                // For out-of-memory errors the current memory use is added to the message.
                customInfo = String.Format("({0} Mb)", HelperMethods.GetMemoryConsumption());
            }
            string message = "Exception thrown in method: " + ex.TargetSite +
                Environment.NewLine + "Message: " + ex.Message + customInfo +
                Environment.NewLine + "CallStack: " + ex.StackTrace + Environment.NewLine;

            StringBuilder innerExceptionInfo = new StringBuilder();

            // Walks the whole InnerException chain, adding each message and stack on its own line.
            for (Exception inner = ex.InnerException; inner != null; inner = inner.InnerException)
            {
                string tempInnMessage = "InnerException message:" + inner.Message +
                    Environment.NewLine + "CallStack: " + inner.StackTrace;
                innerExceptionInfo.AppendLine(tempInnMessage);
            }
            // With a label the text reads "label: Exception thrown in method: ...".
            string toLog = string.IsNullOrEmpty(label) ? string.Format("{0}{1}", message, innerExceptionInfo) : string.Format("{0}: {1}{2}", label, message, innerExceptionInfo);

            #region LOG

            LoggerInternal.Log(actual, toLog);
            #endregion
        }

        /// <summary>
        /// Logging interface: log a message; the same as <see cref="LogMessage"/>
        /// </summary>
        public static void Log(string message, Level level, string label = "")
        {
            LogMessage(message, level, label);
        }

        /// <summary>
        /// Logging interface: log that the window's constructor started
        /// </summary>
        /// <param name="window">Window being constructed</param>
        public static void LogWindowConstructed(this Window window)
        {
            if (window == null)
            {
                return;
            }
            LogMessage(String.Format("Window '{0} - {1}': constructor started",
                window,
                window.GetHashCode()),
                Level.Debug);
        }

        public static void LogWindowDestructed(this Window window)
        {
            if (window == null)
            {
                return;
            }
            LogMessage(String.Format("Window '{0} - {1}': destructor started",
                window,
                window.GetHashCode()),
                Level.Debug);
        }

        public static void LogWindowClosed(this Window window)
        {
            if (window == null)
            {
                return;
            }
            LogMessage(String.Format("Window '{0} - {1}': closed: dr={2}",
                window,
                window.GetHashCode(),
                window.DialogResult.HasValue && window.DialogResult.Value),
                Level.Debug);
        }
        #endregion
    }
}
