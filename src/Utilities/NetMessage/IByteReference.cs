namespace TorlaNex.Utilities.NetMessage
{
    /// <summary>
    /// Something that writes itself into a ByteArr at i and reads itself back, moving i past its
    /// bytes.
    /// </summary>
    public interface IByteReference
    {
        int byteSize { get; }
        /// <summary>
        /// False when the bytes run out before the value is read.
        /// </summary>
        bool Fill(ByteArr bytes, ref int i);
        void Empty(ByteArr bytes, ref int i);
    }
}
