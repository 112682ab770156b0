/*
 * Payload for a death event: two pooled Vector2 points under keys "o" and "d", a type string under
 * "t" and a source Guid under "s". The point setters return the previous Vector2 to its pool when
 * it is replaced. The pool hooks rely on this: popping assigns fresh vectors, and pushing assigns
 * null, which returns the vectors held.
 */
using TorlaNex.Utilities;
using TorlaNex.Utilities.NetMessage.Interpreters;
using System;

namespace TorlaNex.Networking.Messages.GoBoom
{
    public class DieArgs : Utilities.NetMessage.TypeConfiguration
    {
        /// <summary>
        /// Setting a different Vector2 returns the old one to its pool.
        /// </summary>
        public Vector2 origin { get { return Get<Vector2>("o"); }
            set
            {
                // The old vector is returned only when the new value differs, so assigning the
                // same vector does not pool one that is still in use. Assigning null returns the
                // old vector and leaves the slot empty.
                if (origin != null && origin != value)
                    ObjectPool<Vector2>.Return(origin);

                Set("o", value);
            }
        }
        public Vector2 destination { get { return Get<Vector2>("d"); }
            set
            {
                if (destination != null && destination != value)
                    ObjectPool<Vector2>.Return(destination);

                Set("d", value);
            }
        }
        public string Type { get { return Get<NString>("t").value; } set { Get<NString>("t").value = value; } }
        public Guid Source { get { return Get<NGuid>("s").value; } set { Get<NGuid>("s").value = value; } }

        public DieArgs()
        {
            Add("o", null);
            Add("d", null);
            Add("t", new NString(""));
            Add("s", new NGuid());
        }

        public override void OnPoppedFromPool()
        {
            origin = ObjectPool<Vector2>.Get();
            destination = ObjectPool<Vector2>.Get();
            base.OnPoppedFromPool();
        }
        public override void OnPushedToPool()
        {
            // Setting null runs the setter, so both vectors go back to the Vector2 pool before the
            // base hook runs.
            origin = null;
            destination = null;
            base.OnPushedToPool();
        }
    }
}
