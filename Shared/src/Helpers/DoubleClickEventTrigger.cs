/*
 * Runs the trigger's actions only for mouse-button events whose ClickCount is exactly 2. A third
 * click, with ClickCount 3, is ignored.
 */
using System;
using System.Windows.Input;
using System.Windows.Interactivity;


namespace Shared.Helpers
{
	public class DoubleClickEventTrigger : EventTrigger
	{
		protected override void OnEvent(EventArgs eventArgs)
		{
			MouseButtonEventArgs mouseArgs = eventArgs as MouseButtonEventArgs;
			if (mouseArgs == null) return;

			if (mouseArgs.ClickCount == 2)
			{
				base.OnEvent(eventArgs);
			}
		}
	}
}
