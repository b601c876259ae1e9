/*
 * Byte-sized plugin manager event kinds, with Unknown as the zero default.
 */
namespace Ui.Enumerations
{
	public enum PluginManagerEventType : byte
	{
		Unknown,
		PluginsAvailable,
		PluginStateChanged,
		PluginInstallationFailed
	}
}
