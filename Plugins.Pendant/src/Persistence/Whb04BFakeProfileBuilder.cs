/*
 * Builds a pendant profile that presents a WHB04B device with the classic WHB04B input type,
 * matched by a single vendor and product id pair.
 */
using Plugins.Pendant.Abstract;
using System.Collections.Generic;
using Plugins.Pendant.Constants;
using Plugins.Pendant.Helpers;
using Plugins.Pendant.Models;
using Plugins.Pendant.XHCModule;
using Shared.Enumerations;

namespace Plugins.Pendant.Persistence
{
    /// <summary>
    /// This profile is used to present the WHB04B pendant
    /// as a Classic WHB04B pendant.
    /// </summary>
    /// <seealso cref="Plugins.Pendant.Abstract.IProfileBuilder" />
    internal class Whb04BFakeProfileBuilder : IProfileBuilder
    {
        /// <summary>
        /// Filled once by the static constructor and assigned to each profile this builder creates.
        /// </summary>
        private static readonly List<DeviceId> DevicesSupported; 

        static Whb04BFakeProfileBuilder()
        {
            DevicesSupported = new List<DeviceId>
            {
                new DeviceId(PluginConstants.XhcVendorId, (int)XhcDevice.Whb04B)
            };
        }

        public PendantProfile Build(int id, ModuleType supportedModules)
        {
            // The profile stores the general module type, while the name below is built from the
            // original supportedModules, so its machine-type wording follows the specific module.
            var generalModuleType = PendantHelpers.GetGeneralModuleType(supportedModules);
            var profile = new Whb04BPendantProfile(id, generalModuleType, PendantInputType.Whb04BPendant)
            {
                Name = ProfileNameBuilder.BuildName(PendantInputType.Whb04BPendant, supportedModules),
                DevicesSupported = DevicesSupported,
                EncoderFullSpeedValue = PluginConstants.WhbEncoderSpeedDividerDefault,
            };

            return profile;
        }
    }   
}
