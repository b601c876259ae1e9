using Shared.Models;

namespace Ui.Models
{
    /// <summary>
    /// Maintains the state of the plugin watchdog timers.
    /// </summary>
    public class PluginWatchdogTimerState : GeneralTimerState
    {
        /// <summary>
        /// Starts the watchdog uncanceled with no ticks counted, so a new state never inherits an
        /// earlier countdown.
        /// </summary>
        public PluginWatchdogTimerState()
        {
            Canceled = false;
            Ticks = 0;
        }
    }
}
