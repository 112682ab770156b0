/*
 * Discharge payload with a pooled position and one byte stored under "ER". Rampaging is a boolean
 * view of that same byte, and the pos setter returns a replaced vector to its pool.
 */
using TorlaNex.Utilities;
using TorlaNex.Utilities.NetMessage.Interpreters;

namespace TorlaNex.Networking.Messages.GoBoom
{
    public class DischargeArgs : Utilities.NetMessage.TypeConfiguration
    {
        public Vector2 pos { get { return Get<Vector2>("pos"); }
            set
            {
                if (pos != null && pos != value)
                    ObjectPool<Vector2>.Return(pos);

                Set("pos", value);
            }
        }
        /// <summary>
        /// Rampaging is true only when EventRange is exactly 1, so a stored 2 reads as false.
        /// Setting Rampaging writes only 0 or 1, which overwrites any other range value.
        /// </summary>
        public bool Rampaging { get { return EventRange == 1; } set { EventRange = value ? (byte)1 : (byte)0; } }
        public byte EventRange { get { return Get<NByte>("ER").value; } set { Get<NByte>("ER").value = value; } }

        public DischargeArgs()
        {
            Add("pos", null);
            Add("ER", new NByte(0));
        }

        public override void OnPoppedFromPool()
        {
            // Assigning through the setter stores a fresh vector from the pool and returns any
            // vector already held.
            pos = ObjectPool<Vector2>.Get();
            base.OnPoppedFromPool();
        }
        /// <summary>
        /// The setter returns pos to the pool and clears the field, so a pooled DischargeArgs
        /// holds no reference to it.
        /// </summary>
        public override void OnPushedToPool()
        {
            pos = null;
            base.OnPushedToPool();
        }
    }
}
