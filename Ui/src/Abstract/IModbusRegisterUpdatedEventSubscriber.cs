using System;
using System.Collections.Generic;

namespace Ui.Abstract
{
	/// <summary>
	/// Interface describes objects that are designed to receive events on status update for the Modbus registers.
	/// </summary>
	public interface IModbusRegisterUpdatedEventSubscriber
	{
		///<summary>
		/// Event handler for the event that indicates update of the Modbus register(s) status.
		///</summary>
		EventHandler<Common.EventArgs.EventArgs<HashSet<Ui.Modbus.Models.ModbusRegister>>> RegisterStatusUpdatedEventHandler { get; }
	}
}
