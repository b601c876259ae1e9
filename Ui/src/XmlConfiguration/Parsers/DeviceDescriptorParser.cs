/*
 * Turns comma-separated device descriptor strings into DeviceInfo objects through a single shared
 * parser instance. ParseDeviceInfo splits one string into fields and chooses which fields to copy
 * by the value in the connection-type position. Type A takes its model name from application
 * resources, while types B and C read it from the string. Type C also reads optional address
 * fields when the string is long enough. ParseAllDevices applies the same per-string parse to a
 * whole sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ui.XmlConfiguration.Abstracts;
using Ui.Models;
using Common.ExtensionMethods;
using System.Windows;
using Ui.Constants;
using Shared.Core;

namespace Ui.XmlConfiguration.Parsers
{
    internal class DeviceDescriptorParser : IDeviceDecscriptorParser
    {
        /// <summary>
        /// Lazy defers construction until Instance is first read, and its default mode builds only
        /// one instance even under concurrent access.
        /// </summary>
        private static readonly Lazy<DeviceDescriptorParser> LazyInstance = new Lazy<DeviceDescriptorParser>(() => new DeviceDescriptorParser());
        public static DeviceDescriptorParser Instance
            => LazyInstance.Value;
        /// <summary>
        /// The private constructor leaves Instance as the only way to obtain a parser.
        /// </summary>
        private DeviceDescriptorParser(){ }

        public DeviceInfo ParseDeviceInfo(string parsedParams)
        {
            // The result always keeps the trimmed raw string, even when it is too short or has an
            // unknown type and no other field is set.
            var info = new DeviceInfo(parsedParams.Trim());
            // Empty entries are dropped, so "a,,b" yields two fields, not three, and later fields
            // shift down one index.
            var deviceDescriptors = parsedParams.Trim().Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

            var length = deviceDescriptors.Length;
            // Short input returns before any field is read by index.
            if (length < Ui.Constants.PMConstants.MinDeviceParamsCount)
            {
                return info;
            }

            var connectionType = deviceDescriptors[(int)PMDescriptors.ConnectionType];
            if (connectionType == "CONNECTION_TYPE_A")
            {
                info.Marker = deviceDescriptors[(int)PMDescriptors.Marker];
                // This needs a running WPF Application, and FindResource throws if the key is
                // missing.
                info.ModelName = (string)Application.Current.FindResource("DEVICE_MODEL_RESOURCE_KEY");
                info.ConnectionType = deviceDescriptors[(int)PMDescriptors.ConnectionType];
            }
            else if (connectionType == "CONNECTION_TYPE_B")
            {
                info.Marker = deviceDescriptors[(int)PMDescriptors.Marker];
                info.ModelName = deviceDescriptors[(int)PMDescriptors.Model];
                info.ConnectionType = deviceDescriptors[(int)PMDescriptors.ConnectionType];
                info.FirmwareVersion = deviceDescriptors[(int)PMDescriptors.FirmwareVersion];
                info.SerialNumber = deviceDescriptors[(int)PMDescriptors.SerialNumber];
            }
            else if (connectionType == "CONNECTION_TYPE_C")
            {
                info.Marker = deviceDescriptors[(int)PMDescriptors.Marker];
                info.ModelName = deviceDescriptors[(int)PMDescriptors.Model];
                info.ConnectionType = deviceDescriptors[(int)PMDescriptors.ConnectionType];
                info.FirmwareVersion = deviceDescriptors[(int)PMDescriptors.FirmwareVersion];
                info.SerialNumber = deviceDescriptors[(int)PMDescriptors.SerialNumber];
                // A list of length n holds indices 0 to n-1, so the field at index k exists only
                // when the length is greater than k.
                if (length > (int)PMDescriptors.ClientAddress)
                {
                    info.IpAddress = deviceDescriptors[(int)PMDescriptors.ClientAddress];
                }
                if (length > (int)PMDescriptors.ServerAddress)
                {
                    info.ServerIpAddress = deviceDescriptors[(int)PMDescriptors.ServerAddress];
                }
                if (length > (int)PMDescriptors.ServerMask)
                {
                    info.ServerIpMask = deviceDescriptors[(int)PMDescriptors.ServerMask];
                }
            }
            else
            {
                Logger.LogMessage("Unknown marker or small enum count {0}, real parsed device descriptor" + connectionType, Logger.Level.Error, "");
            }
            return info;
        }

        public IEnumerable<DeviceInfo> ParseAllDevices(IEnumerable<string> devices)
        {
            var parsedDevices = new List<DeviceInfo>();
            if (devices.IsEmpty()) return parsedDevices;
            // Strings are parsed one by one in their input order, and the list is filled
            // immediately, so each string is parsed once.
            parsedDevices.AddRange(devices.Select(ParseDeviceInfo).Where(device => device != null));
            return parsedDevices;
        }
    }
}
