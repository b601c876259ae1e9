using System;
using System.Globalization;
using Plugins.Pendant.Constants;
using Plugins.Pendant.Models;
using Plugins.Pendant.XHCModule;
using Shared.Enumerations;

namespace Plugins.Pendant.Helpers
{
    /// <summary>
    /// Module grouping and device path helpers shared by the core, the controllers and the profile
    /// builders.
    /// </summary>
    public static class PendantHelpers
    {
        /// <summary>
        /// Reduces a module to the group the pendant profiles are kept for: every milling module
        /// gives Milling, every plasma module Plasma and every oxyfuel module Oxyfuel. Any other
        /// value, a group included, is returned unchanged.
        /// </summary>
        public static ModuleType GetGeneralModuleType(this ModuleType module)
        {
            if (module == ModuleType.Unknown) return module;
            if ((module & ModuleType.Milling) == module) return ModuleType.Milling;
            if ((module & ModuleType.Plasma) == module) return ModuleType.Plasma;
            if ((module & ModuleType.Oxyfuel) == module) return ModuleType.Oxyfuel;
            return module;
        }

        public static bool IsWhb04BDevice(this DeviceId device)
        {
            return device.Vid == PluginConstants.XhcVendorId && device.Pid == (int)XhcDevice.Whb04B;
        }

        public static bool IsWhb04LDevice(this DeviceId device)
        {
            return device.Vid == PluginConstants.XhcVendorId && device.Pid == (int)XhcDevice.Whb04L;
        }

        /// <summary>
        /// Reads the vendor id from a device path such as
        /// \\?\hid#vid_10ce&amp;pid_eb93#7&amp;1a2b3c4d&amp;0&amp;0000#{...}; 0 when the path has none.
        /// </summary>
        public static int GetVid(this string devicePath)
        {
            return GetHexField(devicePath, "vid_");
        }

        /// <summary>
        /// Reads the product id from a device path; 0 when the path has none.
        /// </summary>
        public static int GetPid(this string devicePath)
        {
            return GetHexField(devicePath, "pid_");
        }

        /// <summary>
        /// Returns the instance part of a device path (the part after the hardware ids), which
        /// tells two units of the same model apart. A path without one gives the whole path, and
        /// null gives an empty string.
        /// </summary>
        public static string GetInstanceGuidString(this string devicePath)
        {
            if (string.IsNullOrEmpty(devicePath)) return string.Empty;
            var parts = devicePath.Split('#');
            return parts.Length > 2 ? parts[2] : devicePath;
        }

        /// <summary>
        /// XInput gamepads show up among the HID devices with an "IG_" part in their path.
        /// </summary>
        public static bool IsXInputDevice(this string devicePath)
        {
            return devicePath != null && devicePath.IndexOf("ig_", StringComparison.OrdinalIgnoreCase) >= 0;
        }

        private static int GetHexField(string devicePath, string key)
        {
            if (string.IsNullOrEmpty(devicePath)) return 0;
            var start = devicePath.IndexOf(key, StringComparison.OrdinalIgnoreCase);
            if (start < 0 || start + key.Length + 4 > devicePath.Length) return 0;
            int value;
            return int.TryParse(devicePath.Substring(start + key.Length, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value) ? value : 0;
        }
    }
}
