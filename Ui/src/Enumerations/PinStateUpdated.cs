using System;

namespace Ui.Enumerations
{
	/// <summary>
	/// All sets every pin group flag, so a HasFlag check for any group is true for All.
	/// </summary>
	[Flags]
	public enum PinStateUpdated : byte
	{
		None = 0,
		InputPins = 1,
		OutputPins = 2,
		MotorPins = 4,
		All = InputPins | OutputPins | MotorPins
	}
}
