/*
 * Writes a string as a 4-byte little-endian count of its UTF-8 bytes, then the bytes themselves.
 * byteSize counts bytes, not characters, to match Empty; e.g. "é" is one char but two bytes,
 * giving a byteSize of 6.
 */
using System.Text;

namespace TorlaNex.Utilities.NetMessage.Interpreters
{
    /// <summary>
    /// A 4-byte length, then the UTF-8 bytes; an unset value goes over as empty.
    /// </summary>
    public class NString : IByteReference, IPooledObject
    {
        public string value;

        public NString() { }
        public NString(string value) { this.value = value; }

        public int byteSize { get { return 4 + Encoding.UTF8.GetByteCount(value ?? ""); } }

        public bool Fill(ByteArr bytes, ref int i)
        {
            long count;
            if (!bytes.Read(ref i, 4, out count) || i + count > bytes.Length)
                return false;

            value = Encoding.UTF8.GetString(bytes.data, i, (int)count);
            i += (int)count;
            return true;
        }
        public void Empty(ByteArr bytes, ref int i)
        {
            // A null value is written with length 0, so it reads back as an empty string rather
            // than null.
            byte[] text = Encoding.UTF8.GetBytes(value ?? "");
            bytes.Write(ref i, 4, text.Length);
            text.CopyTo(bytes.data, i);
            i += text.Length;
        }

        public void OnPoppedFromPool() { }
        public void OnPushedToPool() { }
    }
}
