namespace Shared.Enumerations
{
    using System;

    /// <summary>
    /// Eight independent bits fill the byte, so they combine freely. For example, First | Third =
    /// 5.
    /// </summary>
    [Flags]
    public enum CMDModifiers : byte
    {
        None        = 0,
        First       = 1 << 0,
        Second      = 1 << 1,
        Third       = 1 << 2,
        Fourth      = 1 << 3,
        Fifth       = 1 << 4,
        Sixth       = 1 << 5,
        Seventh     = 1 << 6,
        Eights      = 1 << 7,

        /// <summary>
        /// The names the header builders use: a plain command carries no modifier, a compressed
        /// file transfer sets the first bit.
        /// </summary>
        Normal      = None,
        Compressed  = First,
        Shift       = Second,
        Control     = Third,
        Alt         = Fourth,
        Windows     = Fifth
    }
}
