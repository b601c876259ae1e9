/*
 * Internal dialog commands; Close, the only member, has the explicit value 2.
 */
namespace InternalEnums
{
	internal enum DialogCommand
	{
		Close = 2
	}
}
