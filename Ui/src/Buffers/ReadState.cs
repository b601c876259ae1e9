/*
 * Bundles the data of one read: a 2048-byte chunk buffer, a memory stream, a length, a completion
 * flag and a caller object.
 */
using System;

namespace Ui.Buffers
{
    internal class ReadState
    {
        public Byte[] Buffer;
        public uint Length;
        public Boolean Completed;
        public System.IO.MemoryStream Stream;
        public Object State;

        public ReadState()
        {
            // Buffer size is fixed here; Length starts at zero and Completed at false.
            Buffer = new Byte[2048];
            Stream = new System.IO.MemoryStream();
        }
    }
}
