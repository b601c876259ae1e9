/*
 * Byte-sized result kinds; zero, the default, means Unknown.
 */
namespace Ui.Models
{
    public enum WebResultType : byte
    {
        Unknown,
        Version,
        ReleaseNotes
    }
}
