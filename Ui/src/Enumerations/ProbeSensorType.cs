/*
 * Probe sensor kinds by output count; single output is zero, the default.
 */
namespace Ui.Enumerations
{
	public enum ProbeSensorType
	{
		WithSingleOutput,
		WithTwoOutputs
	}
}
