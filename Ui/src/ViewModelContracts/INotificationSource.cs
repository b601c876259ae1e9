/*
 * Raises NotificationSent, carrying a string payload, to its subscribers.
 */
using System;

namespace ViewModelContracts
{
	internal interface INotificationSource
	{
		event EventHandler<Common.EventArgs.EventArgs<string>> NotificationSent;
	}
}
