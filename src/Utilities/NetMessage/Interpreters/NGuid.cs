/*
 * Carries a Guid as its 16 bytes in Guid.ToByteArray order; Fill returns false without moving i
 * when fewer than 16 bytes remain.
 */
using System;

namespace TorlaNex.Utilities.NetMessage.Interpreters
{
    public class NGuid : IByteReference, IPooledObject
    {
        public Guid value;

        public int byteSize { get { return 16; } }

        public bool Fill(ByteArr bytes, ref int i)
        {
            if (i + 16 > bytes.Length)
                return false;

            var buffer = new byte[16];
            Array.Copy(bytes.data, i, buffer, 0, 16);
            value = new Guid(buffer);
            i += 16;
            return true;
        }
        public void Empty(ByteArr bytes, ref int i)
        {
            value.ToByteArray().CopyTo(bytes.data, i);
            i += 16;
        }

        public void OnPoppedFromPool() { }
        public void OnPushedToPool() { }
    }
}
