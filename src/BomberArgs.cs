/*
 * Message payload with a seed, a seed offset, a region byte and a list of floats, each kept as a
 * named field of the base configuration and read through typed wrappers. The float list is taken
 * from its pool when the object leaves the pool, and it goes back when the object returns.
 */
using TorlaNex.Utilities;
using TorlaNex.Utilities.NetMessage.Interpreters;

namespace TorlaNex.Networking.Messages.GoBoom
{
    public class BomberArgs : Utilities.NetMessage.TypeConfiguration
    {
        public int        Seed        { get { return Get<NInt32>("Seed").value; }       set { Get<NInt32>("Seed").value = value; } }
        public NList<NFloat> Staggers { get { return Get<NList<NFloat>>("Staggers"); } }
        public byte SeedOffset { get { return Get<NByte>("SeedOffset").value; } set { Get<NByte>("SeedOffset").value = value; } }
        public byte Region { get { return Get<NByte>("Region").value; } set { Get<NByte>("Region").value = value; } }

        public BomberArgs()
        {
            // The Staggers slot is registered empty and is only filled in OnPoppedFromPool.
            Add("Staggers", null);
            Add("Seed", new NInt32(0));
            Add("SeedOffset", new NByte(0));
            Add("Region", new NByte(0));
        }

        public override void OnPoppedFromPool()
        {
            Set("Staggers", ObjectPool<NList<NFloat>>.Get());
            base.OnPoppedFromPool();
        }
        public override void OnPushedToPool()
        {
            // Return has to run before the slot is cleared, because Staggers reads the slot and
            // would give null after Set.
            ObjectPool<NList<NFloat>>.Return(Staggers);
            Set("Staggers", null);
            base.OnPushedToPool();
        }
    }
}
