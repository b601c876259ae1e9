namespace Ui.Models
{
    /// <summary>
    /// State handed to a periodic timer callback: how often it has fired and whether it was
    /// cancelled. Fields, so callbacks can use Interlocked on the counter.
    /// </summary>
    public class GeneralTimerState
    {
        /// <summary>
        /// Number of callbacks since the last reset.
        /// </summary>
        public int Ticks;

        /// <summary>
        /// Set when the owner no longer wants the callback to act.
        /// </summary>
        public volatile bool Canceled;
    }
}
