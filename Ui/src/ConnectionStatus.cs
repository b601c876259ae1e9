/*
 * Two connection states; Disconnected is zero and therefore the default.
 */
namespace Ui
{
	public enum ConnectionStatus
	{
		Disconnected,
		Connected
	}
}
