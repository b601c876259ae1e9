/*
 * Byte-sized plugin states from Unknown at zero to Failed at seven.
 */
namespace Ui.Enumerations
{
	public enum PluginActualState : byte
	{
		Unknown,
		Activating,
		Activated,
		Executing,
		Executed,
		Deactivating,
		Deactivated,
		Failed
	}
}
