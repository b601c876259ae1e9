/*
 * FileChangeKind holds only File, with the explicit value 1.
 */
namespace InternalEnums
{
	internal enum FileChangeKind
	{
		File = 1
	}
}
