/*
 * Join payload that wraps one pooled SyncArgs under "args". Popping from the pool assigns a fresh
 * SyncArgs. Pushing assigns null, and the setter then returns the SyncArgs it held to its pool.
 */
using TorlaNex.Utilities;
using TorlaNex.Utilities.NetMessage.Interpreters;

namespace TorlaNex.Networking.Messages.GoBoom
{
    public class JoinArgs : Utilities.NetMessage.TypeConfiguration
    {
        public SyncArgs args { get { return Get<SyncArgs>("args"); }
            set
            {
                // The old SyncArgs is returned only if it is being replaced by a different object,
                // so assigning the current one again keeps it alive.
                if (args != null && args != value)
                    ObjectPool<SyncArgs>.Return(args);

                Set("args", value);
            }
        }

        public JoinArgs()
        {
            Add("args", null);
        }

        public override void OnPoppedFromPool()
        {
            args = ObjectPool<SyncArgs>.Get();
            base.OnPoppedFromPool();
        }
        public override void OnPushedToPool()
        {
            args = null;
            base.OnPushedToPool();
        }
    }
}
