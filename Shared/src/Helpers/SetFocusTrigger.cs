/*
 * Moves keyboard focus to the target control. It does nothing when no target is set.
 */
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace Shared.Helpers
{
    public class SetFocusTrigger : TargetedTriggerAction<Control>
    {
        protected override void Invoke(object parameter)
        {
            Target?.Focus();
        }
    }
}
