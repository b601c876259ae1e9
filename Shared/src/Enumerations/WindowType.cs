/*
 * Identifies the application's windows by kind, numbered 0 to 5 in declaration order.
 */
namespace Shared.Enumerations
{
    public enum WindowType : byte
    {
        MainWindow,
        SettingsWindow,
        PresetWindow,
        SimulationSettingsWindow,
        SheetAlignmentWindow,
        SheetAlignmentHelpWindow
    }
}
