using System;
using System.Collections.Generic;

namespace Visualization.Deserialization.Structures
{
    /// <summary>
    /// Byte buffer kept in fixed-size fragments, so a large model never needs one contiguous array
    /// and appending never copies what is already stored.
    /// </summary>
    public class FragmentedBufferByte
    {
        private const int FragmentSize = 1024 * 1024;

        private readonly List<byte[]> fragments = new List<byte[]>();
        private int length = 0;

        /// <summary>
        /// Appends buf after the bytes already stored.
        /// </summary>
        public void AddData(byte[] buf)
        {
            int copied = 0;
            while (copied < buf.Length)
            {
                int position = length % FragmentSize;
                if (position == 0)
                    fragments.Add(new byte[FragmentSize]);
                int count = Math.Min(FragmentSize - position, buf.Length - copied);
                Buffer.BlockCopy(buf, copied, fragments[fragments.Count - 1], position, count);
                copied += count;
                length += count;
            }
        }

        /// <summary>
        /// Returns count stored bytes from offset on, which may span two fragments.
        /// </summary>
        public byte[] GetBytes(int offset, int count)
        {
            byte[] result = new byte[count];
            for (int i = 0; i < count; i++)
                result[i] = fragments[(offset + i) / FragmentSize][(offset + i) % FragmentSize];
            return result;
        }
    }
}
