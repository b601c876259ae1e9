using Plugins.Pendant.Abstract;
using Plugins.Pendant.Models;
using Shared.Enumerations;

namespace Plugins.Pendant.Persistence
{
    /// <summary>
    /// Creates the default profile of a device type for a module, using that device's builder. A
    /// type without a builder gets a blank profile.
    /// </summary>
    public class PendantProfileFactory
    {
        public PendantProfile CreateProfile(PendantInputType deviceType, ModuleType supportedModules, int id)
        {
            IProfileBuilder builder;
            switch (deviceType)
            {
                case PendantInputType.XInput:
                    builder = new XInputProfileBuilder();
                    break;
                case PendantInputType.PlPendant:
                    builder = new PlcmR1ProfileBuilder();
                    break;
                case PendantInputType.Whb04LPendant:
                    builder = new Whb04LProfileBuilder();
                    break;
                case PendantInputType.Whb04BPendant:
                    builder = new Whb04BFakeProfileBuilder();
                    break;
                case PendantInputType.Whb04BGray:
                    builder = new Whb04BGrayProfileBuilder();
                    break;
                case PendantInputType.Whb04BOrange:
                    builder = new Whb04BOrangeProfileBuilder();
                    break;
                default:
                    return new GenericProfile(id, supportedModules, deviceType);
            }

            return builder.Build(id, supportedModules);
        }
    }
}
