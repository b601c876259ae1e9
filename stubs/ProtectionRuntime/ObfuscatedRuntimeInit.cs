// Stand-in for the protection runtime's initialisation calls that obfuscated code in Ui, Oxyfuel and Plasma
// makes by their obfuscated names. They do nothing; no feature or licence check depends on them.
namespace GIKFNJHBAJEAMHFHOLFIENCBONEGMKKDOHGO
{
    /// <summary>
    /// No-op runtime initialisation.
    /// </summary>
    public static class DCJGEECJNPHHHAMBFLFCJNJPDHPNEJNNKOCA
    {
        /// <summary>
        /// Does nothing (called by the Ui).
        /// </summary>
        public static void AGMEKOCNMAIFOKGEFIDDPJLEIDAMEPIBNCIC()
        {
        }

        /// <summary>
        /// Does nothing (called by Plasma).
        /// </summary>
        public static void APNHFGCNKACPCKFEFBLGJIAAEJGPCNOEIIFK()
        {
        }
    }
}

namespace KFDGFBNMJJIMJDKOBMKFBHECJDGILGPIILFD
{
    /// <summary>
    /// No-op runtime initialisation.
    /// </summary>
    public static class JNJLPMLFMCIKPPICECLDJIDJHDGFFCMHAHCG
    {
        /// <summary>
        /// Does nothing (called by Oxyfuel and Plasma).
        /// </summary>
        public static void kLjw4iIsCLsZtxc4lksN0j()
        {
        }
    }
}
