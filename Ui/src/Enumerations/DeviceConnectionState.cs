/*
 * Device connection states; values run 0–5, then GivenUp 8, ShowSettings 200, CloseSettings 201.
 */
namespace Ui.Enumerations
{
	public enum DeviceConnectionState
	{
		Absent,
		Reprogram,
		Connecting,
		Retrying,
		Connected,
		Busy,
		GivenUp = 8,
		ShowSettings = 200,
		CloseSettings
	}
}
