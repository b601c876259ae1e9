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
        /// The outputs the lamps show are read under the pin names the settings page maps them to
        /// (REG_2U32_OutputN), so the pin chosen there is the one shown. Callers match signals by
        /// these exact strings, so renaming one breaks the link to its signal.
        /// </summary>
        public const string OutCuttingOxySignalKey = "REG_2U32_Output5"; // Send signal to cut
        public const string OutOxyRegUpSignalKey = "REG_2U32_Output6"; // Send signal to regulate up
        public const string OutOxyRegDownSignalKey = "REG_2U32_Output7"; // Send signal to regulate down
        public const string OutFiringGasSignalKey = "REG_2U32_Output0"; // Enable the firing gas
        public const string OutFiringSparkSignalKey = "REG_2U32_Output1"; // Ignite firing gas
        public const string OutPreheatGasSignalKey = "REG_2U32_Output2"; // Enable preheat gas
        public const string OutPreheatOxySignalKey = "REG_2U32_Output4"; // Enable preheat oxygen
        public const string OutOxyActiveSignalKey = "output_oxy_active_output"; // Send signal when oxy is active
        public const string InpCollisionSignalKey = "REG_2U32_Input3"; // The torch collision input, as the settings page maps it

        /// <summary>
        /// Height-control inputs, read by the torch rather than sent to it.
        /// </summary>
        public const string InpThcUpSignalKey = "input_thc_up"; // Receive signal to move up
        public const string InpThcDownSignalKey = "input_thc_down"; // Receive signal to move down

    }
}
