/*
 * Pooled two-float point used by the payloads that carry a position, plus a position payload that
 * pairs one point with a move counter. The coordinate getters throw while the vector sits in its
 * pool, so code that keeps a reference after returning the vector fails on read instead of seeing
 * reused data.
 */
using TorlaNex.Utilities;
using TorlaNex.Utilities.NetMessage.Interpreters;
using System;

namespace TorlaNex.Networking.Messages.GoBoom
{
    public class Vector2 : Utilities.NetMessage.TypeConfiguration
    {
        public float x 
        {
            get {
                // Only the getter checks isPooled; the setter writes without checking.
                if (isPooled)
                    throw new Exception("USe while Pooled!");
                return Get<NFloat>("x").value; }
            set { Get<NFloat>("x").value = value; }
        }
        public float y
        {
            get { if (isPooled)
                    throw new Exception("USe while Pooled!");
                return Get<NFloat>("y").value; }
            set { Get<NFloat>("y").value = value; }
        }

        public Vector2() { Add("x", new NFloat(0)); Add("y", new NFloat(0)); }

        /// <summary>
        /// Reads x and y through the guarded getters, so calling ToString on a pooled vector
        /// throws.
        /// </summary>
        public override string ToString()
        {
            return string.Format("({0},{1})", x, y);
        }
    }

    public class PositionArgs : Utilities.NetMessage.TypeConfiguration
    {
        public Vector2 pos { get { return Get<Vector2>("pos"); } }
        /// <summary>
        /// MoveNum is a plain 32-bit counter and needs no pool handling.
        /// </summary>
        public int MoveNum { get { return Get<NInt32>("MoveNum").value; } set { Get<NInt32>("MoveNum").value = value; } }

        public PositionArgs()
        {
            Add("pos", null);
            Add("MoveNum", new NInt32(0));
        }

        public override void OnPoppedFromPool()
        {
            // pos has no setter, so the slot is filled directly from the Vector2 pool.
            Set("pos", ObjectPool<Vector2>.Get());
            base.OnPoppedFromPool();
        }
        /// <summary>
        /// pos goes back to the Vector2 pool and the field is cleared.
        /// </summary>
        public override void OnPushedToPool()
        {
            // Return runs before Set, because pos reads the slot and would be null after clearing.
            ObjectPool<Vector2>.Return(pos);
            Set("pos", null);
            base.OnPushedToPool();
        }
    }
}
