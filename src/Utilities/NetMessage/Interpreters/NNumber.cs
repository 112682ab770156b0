/*
 * Sends numbers as a fixed count of little-endian bytes through ByteArr.Read and Write, with each
 * subclass only converting its value to and from a long through bits. Read builds the long without
 * sign extension, and the narrowing cast in each setter restores signed values. E.g. an NInt32 of
 * -1 is written as four 0xFF bytes, read back as 4294967295, and cast to int gives -1 again.
 */
using System;

namespace TorlaNex.Utilities.NetMessage.Interpreters
{
    /// <summary>
    /// A number of a fixed byte count, sent little-endian; each kind turns its value into bits and
    /// back.
    /// </summary>
    public abstract class NNumber : IByteReference, IPooledObject
    {
        readonly int size;

        protected NNumber(int size) { this.size = size; }

        protected abstract long bits { get; set; }

        public int byteSize { get { return size; } }

        public bool Fill(ByteArr bytes, ref int i)
        {
            long number;
            // When too few bytes remain, Read leaves i unmoved and bits is never set, so value
            // keeps what it held.
            if (!bytes.Read(ref i, size, out number))
                return false;

            bits = number;
            return true;
        }
        public void Empty(ByteArr bytes, ref int i) { bytes.Write(ref i, size, bits); }

        public void OnPoppedFromPool() { }
        public void OnPushedToPool() { }
    }

    public class NByte : NNumber
    {
        public byte value;

        public NByte() : base(1) { }
        public NByte(byte value) : base(1) { this.value = value; }

        protected override long bits { get { return this.value; } set { this.value = (byte)value; } }
    }

    public class NUShort : NNumber
    {
        public ushort value;

        public NUShort() : base(2) { }

        protected override long bits { get { return this.value; } set { this.value = (ushort)value; } }
    }

    public class NInt32 : NNumber
    {
        public int value;

        public NInt32() : base(4) { }
        public NInt32(int value) : base(4) { this.value = value; }

        protected override long bits { get { return this.value; } set { this.value = (int)value; } }
    }

    public class NLong : NNumber
    {
        public long value;

        public NLong() : base(8) { }

        protected override long bits { get { return this.value; } set { this.value = value; } }
    }

    public class NFloat : NNumber
    {
        public float value;

        public NFloat() : base(4) { }
        public NFloat(float value) : base(4) { this.value = value; }

        protected override long bits
        {
            // Sends the float's IEEE 754 bit pattern rather than a rounded number, so the value
            // arrives exact; e.g. 1.0f travels as 0x3F800000.
            get { return BitConverter.ToInt32(BitConverter.GetBytes(this.value), 0); }
            set { this.value = BitConverter.ToSingle(BitConverter.GetBytes((int)value), 0); }
        }
    }
}
