/*
 * Relay event payload holding a pooled position, a pooled byte list named path, two strings and a
 * respawn flag stored as the byte "MR". Both pooled members have setters that return the replaced
 * object to its own pool. The hooks therefore only assign: fresh objects on pop, null on push.
 */
using TorlaNex.Utilities;
using TorlaNex.Utilities.NetMessage.Interpreters;

namespace TorlaNex.Networking.Messages.GoBoom
{
    public class RelayArgs : Utilities.NetMessage.TypeConfiguration
    {
        public Vector2 pos { get { return Get<Vector2>("pos"); }
            set
            {
                if (pos != null && pos != value)
                    ObjectPool<Vector2>.Return(pos);

                Set("pos", value);
            }
        }

        public NList<NByte> path { get { return Get<NList<NByte>>("path"); }
            set
            {
                // The path list goes back to the NList pool, not the Vector2 pool, so each member
                // has to return its object to the pool that matches its type.
                if (path != null && path != value)
                    ObjectPool<NList<NByte>>.Return(path);

                Set("path", value);
            }
        }
        public string Event { get { return Get<NString>("Event").value; } set { Get<NString>("Event").value = value; } }
        public string Extra { get { return Get<NString>("Extra").value; } set { Get<NString>("Extra").value = value; } }
        /// <summary>
        /// Only a stored 1 reads as true; the setter writes 1 or 0.
        /// </summary>
        public bool MarkForRespawn { get { return Get<NByte>("MR").value == 1; } set { Get<NByte>("MR").value = (byte)(value ? 1 : 0); } }

        public RelayArgs()
        {
            Add("pos",   null);
            Add("path",  null);
            // Both strings start empty rather than null.
            Add("Event", new NString(""));
            Add("Extra", new NString(""));
            Add("MR",    new NByte());
        }

        public override void OnPoppedFromPool()
        {
            pos = ObjectPool<Vector2>.Get();
            path = ObjectPool<NList<NByte>>.Get();
            base.OnPoppedFromPool();
        }
        public override void OnPushedToPool()
        {
            pos = null;
            path = null;
            base.OnPushedToPool();
        }
    }
}
