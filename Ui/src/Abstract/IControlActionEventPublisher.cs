using System;

namespace Ui.Abstract
{
	/// <summary>
	/// Interface definition for Control manager implementation.
	/// </summary>
	public interface IControlActionEventPublisher
	{
		/// <summary>
		/// Event handler for handling actions done by controls with configuration loaded in controller (master).
		/// </summary>
		event EventHandler<Common.EventArgs.EventArgs<Shared.Models.ControlAction>> ControlActionDone;
	}
}
