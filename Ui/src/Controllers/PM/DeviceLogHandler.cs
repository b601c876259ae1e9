using System;
using System.IO;
using System.Text;
using GalaSoft.MvvmLight.Ioc;
using Shared.Core;
using Ui.Constants;
using Ui.Core;

namespace Ui.Controllers.PM
{
    /// <summary>
    /// Writes the log lines the controller sends to the server log file in the working directory.
    /// </summary>
    internal sealed class DeviceLogHandler
    {
        private static readonly Lazy<DeviceLogHandler> Instance = new Lazy<DeviceLogHandler>(() => new DeviceLogHandler());
        private readonly object _syncRoot = new object();

        private DeviceLogHandler()
        {
        }

        /// <summary>
        /// Gets the one handler.
        /// </summary>
        internal static DeviceLogHandler GetInstance()
        {
            return Instance.Value;
        }

        /// <summary>
        /// Appends the received log text (UTF-8) to the server log file.
        /// </summary>
        /// <param name="data">The payload of a device-log packet.</param>
        internal void HandleData(byte[] data)
        {
            var path = Path.Combine(SimpleIoc.Default.GetInstance<PmControls>().WorkingDirectory, PMConstants.ServerLogFileName);
            try
            {
                lock (_syncRoot)
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    File.AppendAllText(path, Encoding.UTF8.GetString(data), Encoding.UTF8);
                }
            }
            catch (IOException ex)
            {
                Logger.Log(ex, Logger.Level.Warn);
            }
        }
    }
}
