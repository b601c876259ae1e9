using System;

namespace Ui.Enumerations
{
	/// <summary>
	/// All and None both equal 0, so a HasFlag(All) check is true for every value.
	/// </summary>
	[Flags]
	public enum PinStateUpdated : byte
	{
		None = 0,
		InputPins = 1,
		OutputPins = 2,
		MotorPins = 4,
		All = 0
	}
}
