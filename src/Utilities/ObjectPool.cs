using System;
using System.Collections.Generic;

namespace TorlaNex.Utilities
{
    /// <summary>
    /// Keeps returned instances of T for later Get calls; a new one is made when none is kept.
    /// </summary>
    public static class ObjectPool<T> where T : class, IPooledObject
    {
        static readonly Stack<T> kept = new Stack<T>();

        public static T Get()
        {
            T item = kept.Count > 0 ? kept.Pop() : Activator.CreateInstance<T>();
            item.OnPoppedFromPool();
            return item;
        }

        public static void Return(T item)
        {
            item.OnPushedToPool();
            kept.Push(item);
        }
    }
}
