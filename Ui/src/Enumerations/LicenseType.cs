/*
 * License tiers; Undefined is -1, so Lite is 0, Standart 1, Professional 2.
 */
namespace Ui.Enumerations
{
	public enum LicenseType
	{
		Undefined = -1,
		Lite,
		Standart,
		Professional
	}
}
