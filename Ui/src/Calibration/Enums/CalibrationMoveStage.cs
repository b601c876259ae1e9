/*
 * Ordered calibration move stages; Finished is zero, the default value.
 */
namespace Ui.Calibration.Enums
{
	public enum CalibrationMoveStage
	{
		Finished,
		First,
		Second,
		Third,
		Fourth
	}
}
