/*
 * Query action kinds; Install is the only member, valued 1.
 */
namespace InternalEnums
{
	internal enum UrlQueryAction
	{
		Install = 1
	}
}
