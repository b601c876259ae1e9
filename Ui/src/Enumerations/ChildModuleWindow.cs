/*
 * AspirationConfig, its one member, names a child module window.
 */
namespace Ui.Enumerations
{
	public enum ChildModuleWindow
	{
		AspirationConfig
	}
}
