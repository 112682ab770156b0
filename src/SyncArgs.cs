/*
 * Packs a variable set of keyed sync entries into one raw byte field and unpacks them on receipt.
 * Entry types are registered statically by key byte through AddHandle. OnFill walks the raw bytes,
 * uses the byte at each position to pick a registered type, takes a pooled SyncData of that type
 * and lets it read itself. PreEmpty sizes the raw buffer to the sum of the entry sizes and writes
 * the entries in list order. Returning to the pool disposes every entry and clears the list.
 */
using TorlaNex.Utilities;
using TorlaNex.Utilities.NetMessage;
using TorlaNex.Utilities.NetMessage.Interpreters;
using System.Collections.Generic;

namespace TorlaNex.Networking.Messages.GoBoom
{
    public class SyncArgs : Utilities.NetMessage.TypeConfiguration
    {
        /// <summary>
        /// This registry is static, so a key registered once applies to every SyncArgs. It maps a
        /// leading byte to a factory for the entry type.
        /// </summary>
        static Dictionary<byte, ISyncCreate> SyncCallbacks = new Dictionary<byte, ISyncCreate>();
        public static void AddHandle<T>(byte key) where T : class, IByteReference, IPooledObject
        {
            // A second registration for the same key is ignored, so the first type registered for
            // a key stays.
            if (!SyncCallbacks.ContainsKey(key))
                SyncCallbacks.Add(key, new SyncCreate<T>());
        }

        public NRaw raw { get { return Get<NRaw>("raw"); }
            set
            {
                if (raw != null && raw != value)
                    ObjectPool<NRaw>.Return(raw);

                Set("raw", value);
            }
        }
        /// <summary>
        /// Calls PreEmpty, which rewrites raw from Data, so reading the size also re-serializes the
        /// entries.
        /// </summary>
        public override int byteSize {
            get
            {               
                PreEmpty();
                return raw.byteSize;
            }
        }

        private interface ISyncCreate
        {
            IByteReference GetInstance();
        }

        private class SyncCreate<T> : ISyncCreate where T : class, IByteReference, IPooledObject
        {
            public IByteReference GetInstance()
            {
                return ObjectPool<SyncData<T>>.Get();
            }
        }

        public List<ISyncData> Data = new List<ISyncData>();
        public SyncArgs()
        {
            Add("raw", null);
        }

        public override void OnPoppedFromPool()
        {
            raw = ObjectPool<NRaw>.Get();
            base.OnPoppedFromPool();
        }
        public override void OnPushedToPool()
        {
            raw = null;
            // Each entry returns itself to its SyncData pool. Clear then drops the references, so
            // a reused SyncArgs starts with no entries.
            foreach (var d in Data)
                d.Dispose();

            Data.Clear();
            base.OnPushedToPool();
        }
        
        
        public override void OnFill()
        {
            // The type byte at i is only peeked and i is not advanced here, so the entry's own
            // Fill starts at that same byte.
            var i = 0;
            ByteArr bytes = raw.value;
            while (i != bytes.Length)
            {
                byte type = bytes[i];
                // An unregistered type byte stops decoding but keeps the entries already read. For
                // example, with three entries whose second has an unknown byte, Data ends up
                // holding one entry.
                if (SyncCallbacks.ContainsKey(type))
                {
                    IByteReference next = SyncCallbacks[type].GetInstance();
                    // A failed read sends the partly filled entry back to its pool and stops
                    // decoding.
                    if (!next.Fill(bytes, ref i))
                    {
                        (next as ISyncData).Dispose();
                        return;
                    }

                    if (next is ISyncData)
                        Data.Add(next as ISyncData);
                }
                else
                    return;
            }
        }
        public override void PreEmpty()
        {
            var bytes = raw.value;
            int i = 0;
            foreach (var v in Data)
                i += v.byteSize;

            // Two passes are used. The first sums the entry sizes so the buffer gets its exact
            // length; entries of 5 and 9 bytes give 14. The second writes each entry in order and
            // advances i.
            bytes.SetLength(i);
            i = 0;
            foreach (var v in Data)
                v.Empty(bytes, ref i);
        }
    }

    /// <summary>
    /// Pairs a key byte with a pooled value of type T; Key is registered before Value.
    /// </summary>
    public class SyncData<T> : Utilities.NetMessage.TypeConfiguration, ISyncData where T : class, IByteReference, IPooledObject
    {
        public byte Key { get { return Get<NByte>("Key").value; } set { Get<NByte>("Key").value = value; } }
        public T Value { get { return Get<T>("Value"); } }

        public object value { get { return Value; } }

        public SyncData()
        {
            Add("Key", new NByte(0));
            Add("Value", null);
        }

        public override void OnPoppedFromPool()
        {
            Set("Value", ObjectPool<T>.Get());
            base.OnPoppedFromPool();
        }
        public override void OnPushedToPool()
        {
            // Value has no setter, so the hook returns it before clearing the slot that Value
            // reads.
            ObjectPool<T>.Return(Value);
            Set("Value", null);
            base.OnPushedToPool();
        }
        public void Dispose()
        {
            // Returns the entry to the same pool that SyncCreate takes instances from.
            ObjectPool<SyncData<T>>.Return(this);
        }
    }

    /// <summary>
    /// The members have no explicit values, so they run from 0 to 14 in order, and inserting a
    /// member shifts every member after it.
    /// </summary>
    public enum SyncDataType
    {
        PlayerID,
        position,
        rotation,
        DamageType,
        isDead,
        Coins,
        Score,
        Health,
        InVulnerable,
        IsRampaging,
        Character,
        Charge,
        FingerDown,
        Shielded,
        Name
    }
}
