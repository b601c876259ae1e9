/*
 * Keeps a timer together with its PluginWatchdogTimerState, so the two can be stored and replaced
 * as a pair through plain settable properties.
 */
using System.Threading;
using Ui.Models;

namespace Ui.Plugins
{
    internal class PluginWatchdog
    {
        private Timer timer;
        private PluginWatchdogTimerState timerState;

        public Timer Timer
        {
            get => this.timer;
            set => this.timer = value;
        }

        public PluginWatchdogTimerState TimerState
        {
            get => this.timerState;
            set => this.timerState = value;
        }

        public PluginWatchdog(
          Timer timer,
          PluginWatchdogTimerState timerState)
        {
            this.Timer = timer;
            this.TimerState = timerState;
        }

        /// <summary>
        /// Both properties stay null here until a caller assigns them through the setters.
        /// </summary>
        public PluginWatchdog()
        {
            this.Timer = null;
            this.TimerState = null;
        }
    }
}
