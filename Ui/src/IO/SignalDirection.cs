/*
 * Marks a signal as input or output; zero, the default, is Unknown.
 */
namespace Ui.IO
{
    public enum SignalDirection
    {
        Unknown = 0,
        Input = 1,
        Output = 2
    }
}
