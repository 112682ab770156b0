/*
 * Keyed sync entry that serializes to bytes, lives in a pool and releases itself through Dispose.
 */
using TorlaNex.Utilities;
using TorlaNex.Utilities.NetMessage;

namespace TorlaNex.Networking.Messages.GoBoom
{
    public interface ISyncData : IByteReference, IPooledObject
    {
        byte Key { get; }
        object value { get; }
        void Dispose();
    }
}
