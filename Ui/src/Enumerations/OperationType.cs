/*
 * Operation kinds; Unknown is zero, so an unset value reads Unknown.
 */
namespace Ui.Enumerations
{
	public enum OperationType
	{
		Unknown,
		ConfigDumpForced,
		GantryAlignmentMove,
		GantryAlignmentCalc
	}
}
