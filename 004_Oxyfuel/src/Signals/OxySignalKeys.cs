#pragma warning disable
using System.Runtime.CompilerServices;

namespace Oxyfuel.Signals
{
    internal static class OxySignalKeys
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        static OxySignalKeys()
        {
            // Runs once, on the first access that triggers type initialization. Reading the const
            // keys below is inlined by the compiler and does not trigger it.
            InitializeProtection();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitializeProtection()
        {
            KFDGFBNMJJIMJDKOBMKFBHECJDGILGPIILFD.JNJLPMLFMCIKPPICECLDJIDJHDGFFCMHAHCG.kLjw4iIsCLsZtxc4lksN0j();
        }

        /// <summary>
        /// Output keys are prefixed "output_oxy_" and input keys "input_thc_". Callers match
        /// signals by these exact strings, so renaming one breaks the link to its signal.
        /// </summary>
        public const string OutCuttingOxySignalKey = "output_oxy_cutting_oxy"; // Send signal to cut
        public const string OutOxyRegUpSignalKey = "output_oxy_reg_up_output"; // Send signal to regulate up
        public const string OutOxyRegDownSignalKey = "output_oxy_reg_down_output"; // Send signal to regulate down
        public const string OutFiringGasSignalKey = "output_oxy_firing_gas"; // Enable the firing gas
        public const string OutFiringSparkSignalKey = "output_oxy_firing_spark"; // Ignite firing gas
        public const string OutPreheatGasSignalKey = "output_oxy_preheat_gas"; // Enable preheat gas
        public const string OutPreheatOxySignalKey = "output_oxy_preheat_oxy"; // Enable preheat oxygen
        public const string OutOxyActiveSignalKey = "output_oxy_active_output"; // Send signal when oxy is active

        /// <summary>
        /// Height-control inputs, read by the torch rather than sent to it.
        /// </summary>
        public const string InpThcUpSignalKey = "input_thc_up"; // Receive signal to move up
        public const string InpThcDownSignalKey = "input_thc_down"; // Receive signal to move down

    }
}
