using System.Collections.Generic;

namespace TorlaNex.Utilities.NetMessage
{
    /// <summary>
    /// A message of named fields, written and read in the order they were added.
    /// </summary>
    public class TypeConfiguration : IByteReference, IPooledObject
    {
        readonly Dictionary<string, int> indexes = new Dictionary<string, int>();
        readonly List<IByteReference> fields = new List<IByteReference>();

        /// <summary>
        /// True exactly while the instance sits in ObjectPool.
        /// </summary>
        public bool isPooled { get; private set; }

        public virtual int byteSize
        {
            get
            {
                int size = 0;
                foreach (var field in fields)
                    size += field.byteSize;
                return size;
            }
        }

        protected void Add(string key, IByteReference value)
        {
            indexes.Add(key, fields.Count);
            fields.Add(value);
        }
        protected T Get<T>(string key) { return (T)fields[indexes[key]]; }
        protected void Set(string key, IByteReference value) { fields[indexes[key]] = value; }

        public bool Fill(ByteArr bytes, ref int i)
        {
            foreach (var field in fields)
                if (!field.Fill(bytes, ref i))
                    return false;

            OnFill();
            return true;
        }
        public void Empty(ByteArr bytes, ref int i)
        {
            PreEmpty();
            foreach (var field in fields)
                field.Empty(bytes, ref i);
        }

        /// <summary>
        /// Called after the fields are read.
        /// </summary>
        public virtual void OnFill() { }
        /// <summary>
        /// Called before the fields are written.
        /// </summary>
        public virtual void PreEmpty() { }

        public virtual void OnPoppedFromPool() { isPooled = false; }
        public virtual void OnPushedToPool() { isPooled = true; }
    }
}
