/*
 * Strategy values; None is 0 and Unknown comes last at 4.
 */
namespace Ui.Enumerations
{
	public enum PrepMoveStrategy
	{
		None,
		Sequential,
		StraightFeed,
		TraverseZFeed,
		Unknown
	}
}
