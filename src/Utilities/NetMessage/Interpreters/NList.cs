using System.Collections.Generic;

namespace TorlaNex.Utilities.NetMessage.Interpreters
{
    /// <summary>
    /// A 4-byte count, then the items; items read are taken from ObjectPool, and all items,
    /// including those a caller added, go back to it when the list does.
    /// </summary>
    public class NList<T> : IByteReference, IPooledObject where T : class, IByteReference, IPooledObject
    {
        public List<T> value = new List<T>();

        public int byteSize
        {
            get
            {
                int size = 4;
                foreach (var item in value)
                    size += item.byteSize;
                return size;
            }
        }

        public bool Fill(ByteArr bytes, ref int i)
        {
            long count;
            if (!bytes.Read(ref i, 4, out count))
                return false;

            for (long n = 0; n < count; n++)
            {
                T item = ObjectPool<T>.Get();
                value.Add(item);
                if (!item.Fill(bytes, ref i))
                    return false;
            }
            return true;
        }
        public void Empty(ByteArr bytes, ref int i)
        {
            bytes.Write(ref i, 4, value.Count);
            foreach (var item in value)
                item.Empty(bytes, ref i);
        }

        public void OnPoppedFromPool() { }
        public void OnPushedToPool()
        {
            foreach (var item in value)
                ObjectPool<T>.Return(item);
            value.Clear();
        }
    }
}
