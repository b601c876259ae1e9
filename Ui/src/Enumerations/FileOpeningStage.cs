/*
 * File opening stages in declared order: Default, Loading, then Processing.
 */
namespace Ui.Enumerations
{
	public enum FileOpeningStage
	{
		Default,
		Loading,
		Processing
	}
}
