/*
 * Timer state that starts at zero ticks and not canceled, and carries whether a found server
 * should be added.
 */
using Shared.Models;

namespace Ui.Models
{
    public class AddServerTimerState : GeneralTimerState
    {
        public bool AddFoundServer;

        public AddServerTimerState(bool addFoundServer)
        {
            Ticks = 0;
            AddFoundServer = addFoundServer;
            Canceled = false;
        }
    }
}
