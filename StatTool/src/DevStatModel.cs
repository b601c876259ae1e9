using System.Collections.Generic;

namespace StatTool
{
    /// <summary>
    /// The representation of input data from device log
    /// </summary>
    class DevStatModel
    {
        internal Dictionary<string, string> DistCounters { get; }
        internal Dictionary<string, string> Timers { get; }

        public DevStatModel()
        {
            DistCounters = new Dictionary<string, string>();
            Timers = new Dictionary<string, string>();
        }
    }
}
