/*
 * Names the string keys for one input and one output signal.
 */
namespace Plasma.Signals
{
    internal static class SignalKeys
    {
        public const string InpTorchDetachmentSignalKey = "input_torch_detachment";
        public const string OutOhmicSensorEnableSignalKey = "output_omich_sensor_enable";
        /// <summary>
        /// Const fields are inlined where they are used, so reading them does not run this
        /// constructor.
        /// </summary>
        static SignalKeys()
        {
            PrepareRuntime();
        }
        internal static void PrepareRuntime()
        {
            KFDGFBNMJJIMJDKOBMKFBHECJDGILGPIILFD.JNJLPMLFMCIKPPICECLDJIDJHDGFFCMHAHCG.kLjw4iIsCLsZtxc4lksN0j();
        }
    }
}
