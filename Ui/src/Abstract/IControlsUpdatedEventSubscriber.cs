using System;
using System.Collections.Generic;

namespace Ui.Abstract
{
	/// <summary>
	/// Object that is supposed to receive notifications when
	/// Control controller status in Core change and UI needs updating.
	/// </summary>
	public interface IControlsUpdatedEventSubscriber
	{
		/// <summary>
		/// Command to process an event that indicates a change in control controller status in Core.
		/// </summary>
		EventHandler<Common.EventArgs.EventArgs<HashSet<Shared.Models.CompositeID>>> ControlsUpdatedEventHandler { get; }
	}
}
