/*
 * Three home types; ZSimultaneous, valued zero, is the default value.
 */
namespace Ui.Enumerations
{
	public enum HomeType
	{
		ZSimultaneous,
		ZSequential,
		AllSimultaneous
	}
}
