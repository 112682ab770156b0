/*
 * Payload for a powerup box: a pooled position plus a type, an ID and a spawned flag, each stored
 * as a byte.
 */
using TorlaNex.Utilities;
using TorlaNex.Utilities.NetMessage;
using TorlaNex.Utilities.NetMessage.Interpreters;

namespace TorlaNex.Networking.Messages.GoBoom
{
    public class PowerupArgs : Utilities.NetMessage.TypeConfiguration
    {
        public Vector2 pos { get { return Get<Vector2>("pos"); } }
        public byte Type { get { return Get<NByte>("Type").value; } set { Get<NByte>("Type").value = value; } }
        public byte ID   { get { return Get<NByte>("ID").value;   } set { Get<NByte>("ID").value   = value; } }
        /// <summary>
        /// Spawned is kept as a byte; only a stored 1 reads as true, and the setter writes 1 or 0.
        /// </summary>
        public bool Spawned { get { return Get<NByte>("Spawned").value == 1; } set { Get<NByte>("Spawned").value = value ? (byte)1 : (byte)0; } }

        public PowerupArgs()
        {
            Add("pos", null);
            Add("ID", new NByte(0));
            Add("Type", new NByte(0));
            Add("Spawned", new NByte(0));
        }

        public override void OnPoppedFromPool()
        {
            Set("pos", ObjectPool<Vector2>.Get());
            base.OnPoppedFromPool();
        }
        public override void OnPushedToPool()
        {
            // pos has no setter, so the hooks manage the slot directly. The vector is returned
            // before the slot is cleared, because pos reads through the slot.
            ObjectPool<Vector2>.Return(pos);
            Set("pos", null);
            base.OnPushedToPool();
        }
    }
}
