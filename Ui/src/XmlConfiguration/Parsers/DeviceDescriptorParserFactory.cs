using System;
using System.Linq;
using Common.Models;
using Ui.Constants;
using Ui.XmlConfiguration.Abstracts;
using Ui.XmlConfiguration.Models;

namespace Ui.XmlConfiguration.Parsers
{
    /// <summary>
    /// Chooses a parser from a device descriptor string.
    /// </summary>
    public class DeviceDescriptorParserFactory
    {
        /// <summary>
        /// Create a device descriptor parser
        /// </summary>
        /// <param name="descriptor">The device descriptor</param>
        /// <returns>A device descriptor parser</returns>
        public IDeviceDecscriptorParser CreateParser(string descriptor)
        {
            // A null or empty descriptor is treated as the simulator descriptor, so the checks
            // below never see null.
            if (string.IsNullOrEmpty(descriptor))
            {
                descriptor = PMConstants.SimulatorDescriptor;
            }

            // Every descriptor the controller reports, the simulator's included, is in the
            // comma-separated format that DeviceDescriptorParser reads.
            return DeviceDescriptorParser.Instance;
        }

        public IDeviceDecscriptorParser CreateParser(string[] descriptors)
        {
            if(descriptors == null)
            {
                throw new ArgumentNullException("descriptors");
            }

            // Only the first descriptor decides the parser; the rest are ignored. A null first
            // entry is handled as the simulator descriptor.
            if (descriptors.Any())
            {
                return CreateParser(descriptors.First());
            }

            // An empty array is rejected rather than defaulting to the simulator.
            throw new ArgumentException("No object in ");
        }
    }
}
