/*
 * Safe Z kinds; Unknown is 3 and ProbingRoutine follows at 4.
 */
namespace Ui.Enumerations
{
	public enum SafeZType
	{
		Work,
		Machine,
		Incremental,
		Unknown,
		ProbingRoutine
	}
}
