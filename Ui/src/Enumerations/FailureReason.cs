/*
 * Byte-sized failure reasons; Unknown is zero, the default for unset values.
 */
namespace Ui.Enumerations
{
	public enum FailureReason : byte
	{
		Unknown,
		AlreadyExists,
		InvalidAssembly,
		GeneralFailure
	}
}
