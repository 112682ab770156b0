/*
 * Carries a byte block as a 4-byte little-endian length followed by those bytes, copied in and out
 * of value's array. Fill checks both the prefix and the body before copying; if only the body is
 * short, i has already moved past the prefix.
 */
using System;

namespace TorlaNex.Utilities.NetMessage.Interpreters
{
    /// <summary>
    /// A 4-byte length, then the bytes of value, so that fields may follow it.
    /// </summary>
    public class NRaw : IByteReference, IPooledObject
    {
        public ByteArr value = new ByteArr();

        public int byteSize { get { return 4 + value.Length; } }

        public bool Fill(ByteArr bytes, ref int i)
        {
            long count;
            if (!bytes.Read(ref i, 4, out count) || i + count > bytes.Length)
                return false;

            // SetLength never shrinks the array, so copying uses count and not data.Length.
            value.SetLength((int)count);
            Array.Copy(bytes.data, i, value.data, 0, count);
            i += (int)count;
            return true;
        }
        public void Empty(ByteArr bytes, ref int i)
        {
            bytes.Write(ref i, 4, value.Length);
            Array.Copy(value.data, 0, bytes.data, i, value.Length);
            i += value.Length;
        }

        public void OnPoppedFromPool() { }
        public void OnPushedToPool() { }
    }
}
