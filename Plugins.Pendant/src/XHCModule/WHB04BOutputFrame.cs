/*
 * Builds the text output for a WHB04B pendant as seven 8-byte reports, each starting with 0x06.
 * The string is ASCII-encoded into a fixed 43-byte field, cut off or padded with spaces (0x20),
 * then sliced in order. The first report carries the two magic bytes, the day number and 4 text
 * bytes, the next five carry 7 text bytes each, and the last carries the final 4.
 */
using System;

namespace Plugins.Pendant.XHCModule
{
    public class WHB04BOutputFrame
    {
        private byte packInit = 0x06;
        
        /// <summary>
        /// 4 + 5 × 7 + 4 = 43, so the slices below cover every byte of this field exactly once.
        /// </summary>
        private int maxStringLength = 43;

        public System.Collections.Generic.List<byte[]> Bytes
        {
            get {
                return _bytes;
            }
        }
        private System.Collections.Generic.List<byte[]> _bytes = null;

        public WHB04BOutputFrame(byte magicMinor, byte magicMajor, byte dayNumber, string stringToDisplay)
        {
            byte[] emptiness = new byte[this.maxStringLength];
            // ASCII encoding replaces non-ASCII characters with '?'.
            byte[] data = System.Text.Encoding.ASCII.GetBytes(stringToDisplay);
            int strlen = data.Length;
            if (strlen == this.maxStringLength)
            {
                Array.Copy(data, emptiness, strlen);
            }
            else if (strlen > this.maxStringLength)
            {
                Array.Copy(data, emptiness, this.maxStringLength);
            }
            else
            {
                Array.Copy(data, emptiness, strlen);

                int filling = this.maxStringLength - strlen;

                // Fills from the end down to index strlen; for example, a 5-byte string leaves
                // indices 5 to 42 as spaces.
                for (int i = this.maxStringLength - 1; i >= this.maxStringLength - filling; i--)
                {
                    emptiness[i] = 0x20;
                }
            }
            int beg = 0;
            int restOfInit = 4;
            int restOfString = 7;
            this._bytes = new System.Collections.Generic.List<byte[]>();
            for (int i = 0; i < 7; i++)
            {
                byte[] portion = new byte[8];
                portion[0] = this.packInit;
                if (i == 0)
                {
                    // Major is written before minor, although the constructor takes minor first.
                    portion[1] = magicMajor;
                    portion[2] = magicMinor;
                    portion[3] = dayNumber;

                    Array.Copy(emptiness, beg, portion, 4, restOfInit);
                }
                else if (i <= 5)
                {
                    Array.Copy(emptiness, beg, portion, 1, restOfString);
                }
                else
                {
                    Array.Copy(emptiness, beg, portion, 1, restOfInit);
                }
                this._bytes.Add(portion);
                // Start of the next slice: 4 after the first report, then 11, 18, 25, 32 and 39;
                // the last report copies indices 39 to 42 and leaves its bytes 5 to 7 at zero.
                beg = restOfInit + restOfString * (i);
            }
        }


    }
}
