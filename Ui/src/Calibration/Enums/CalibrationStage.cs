/*
 * Calibration stages; None is zero, so an unset field reads None.
 */
namespace Ui.Calibration.Enums
{
	public enum CalibrationStage
	{
		None,
		SetupParameters,
		CalibrationMoving
	}
}
