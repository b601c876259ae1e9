/*
 * Builds a localized display name for a pendant profile by filling a resource-string template with
 * two parts: a pendant model name picked from the input type and a machine-type name picked from
 * the module type. Every string comes from the current WPF application's resources, so the method
 * needs Application.Current to be set and each key to be defined, since FindResource throws on a
 * missing key.
 */
using Plugins.Pendant.Abstract;
using Shared.Core;
using System.Windows;
using Plugins.Pendant.Constants;
using Plugins.Pendant.Models;
using Shared.Enumerations;
using static Plugins.Pendant.Models.PendantInputType;

namespace Plugins.Pendant.Persistence
{
    internal static class ProfileNameBuilder
    {
        #region Methods
        internal static string BuildName(PendantInputType pendantType, ModuleType supportedModules)
        {
            // The generic name is the fallback and is kept for any input type the switch below
            // does not list.
            var machineType = (string)Application.Current.FindResource("StrGenericPendantName");

            switch (pendantType)
            {
                case XInput:
                    machineType = (string)Application.Current.FindResource("StrXBoxPendantName");
                    break;
                case PlPendant:
                    machineType = (string)Application.Current.FindResource("StrPlcmR1PendantName");
                    break;
                case Whb04LPendant:
                    machineType = (string)Application.Current.FindResource("StrXhcHb04LPendantName");
                    break;
                case Whb04BGray:
                    machineType = (string)Application.Current.FindResource("StrXhcWHb04BGrayPendantName");
                    break;
                case Whb04BOrange:
                    machineType = (string)Application.Current.FindResource("StrXhcWHb04BOrangePendantName");
                    break;
                case Whb04BPendant:
                    machineType = (string)Application.Current.FindResource("StrXhcWHb04BUnknownPendantName");
                    break;
                default:
                    // An unlisted type only logs a warning and still gets a name built from the
                    // generic model string.
                    Logger.LogMessage($"Localized name for the <{pendantType}> is missing", Logger.Level.Warn, PluginConstants.PluginLabel);
                    break;
            }

            // The model name fills placeholder {0} of the template and the machine-type name fills
            // {1}.
            var pendantNameTemplate = (string)Application.Current.FindResource("StrPendantNameTemplate");
            switch (supportedModules)
            {
                case ModuleType.Oxyfuel:
                    // FindResource returns an object, so string.Format inserts the resource
                    // through its ToString.
                    return string.Format(pendantNameTemplate, machineType, Application.Current.FindResource("StrOxyCncMachineType"));
                case ModuleType.Sktb:
                    return string.Format(pendantNameTemplate, machineType, Application.Current.FindResource("StrSktbCncMachineType"));
                case ModuleType.Milling:
                    return string.Format(pendantNameTemplate, machineType, Application.Current.FindResource("StrMillCncMachineType"));
                case ModuleType.Plasma:
                    return string.Format(pendantNameTemplate, machineType, Application.Current.FindResource("StrPlasmaCncMachineType"));
                // Any module value other than the four listed, including combined or unset values,
                // gets the unknown machine-type wording rather than an error.
                default:
                    return string.Format(pendantNameTemplate, machineType, Application.Current.FindResource("StrUnknownCncMachineType"));
            }
        }
        #endregion Methods
    }
}
