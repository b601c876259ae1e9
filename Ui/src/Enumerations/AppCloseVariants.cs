/*
 * Close choices: the client alone, or client together with server.
 */
namespace Ui.Enumerations
{
	public enum AppCloseVariants
	{
		CloseClientOnly,
		CloseClientAndServer
	}
}
