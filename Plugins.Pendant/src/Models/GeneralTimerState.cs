namespace Plugins.Pendant.Models
{
    /// <summary>
    /// State handed to a timer callback: how often it has fired and whether it was cancelled.
    /// </summary>
    public class GeneralTimerState
    {
        public int Ticks;

        public volatile bool Canceled;
    }
}
