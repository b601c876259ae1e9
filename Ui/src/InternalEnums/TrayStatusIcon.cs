/*
 * Tray status icons; None, valued zero, is the only member.
 */
namespace InternalEnums
{
	internal enum TrayStatusIcon
	{
		None
	}
}
