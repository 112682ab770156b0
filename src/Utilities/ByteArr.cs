using System;

namespace TorlaNex.Utilities
{
    /// <summary>
    /// The growable byte buffer that messages are written into and read from.
    /// </summary>
    public class ByteArr
    {
        internal byte[] data = new byte[0];
        int length;

        public int Length { get { return length; } }

        public byte this[int index] { get { return data[index]; } set { data[index] = value; } }

        /// <summary>
        /// Grows the buffer when needed and keeps the bytes it already holds.
        /// </summary>
        public void SetLength(int length)
        {
            if (length > data.Length)
                Array.Resize(ref data, length);
            this.length = length;
        }

        /// <summary>
        /// Reads a little-endian number of size bytes at i; false, with i unmoved, when the bytes
        /// run out.
        /// </summary>
        internal bool Read(ref int i, int size, out long number)
        {
            number = 0;
            if (i + size > length)
                return false;
            for (int b = 0; b < size; b++)
                number |= (long)data[i + b] << (8 * b);
            i += size;
            return true;
        }

        internal void Write(ref int i, int size, long number)
        {
            for (int b = 0; b < size; b++)
                data[i + b] = (byte)(number >> (8 * b));
            i += size;
        }
    }
}
