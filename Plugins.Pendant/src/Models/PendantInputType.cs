/*
 * Input sources for pendants: XInput, generic HID, raw input and specific pendant models.
 */
namespace Plugins.Pendant.Models {
    public enum PendantInputType : byte {
        Unknown,

        XInput,
        GenericHid,
        RawInput,

        PlPendant,

        Whb04LPendant,

        Whb04BPendant,
        Whb04BGray,
        Whb04BOrange,
    }
}
