using System.Collections.Generic;
using System.Threading.Tasks;

namespace CacheImplementation
{
    /// <summary>
    /// Keeps objects strongly referenced for a while, so caches that hold them only through weak
    /// references keep them at least that long.
    /// </summary>
    public static class HoldObjectInMemory
    {
        private static readonly HashSet<object> mHeld = new HashSet<object>();

        /// <summary>Holds the object for the given milliseconds (or until Release).</summary>
        public static void HoldObject(int milliseconds, object obj)
        {
            lock (mHeld)
                mHeld.Add(obj);
            Task.Delay(milliseconds).ContinueWith(t => Release(obj));
        }

        public static void Release(object obj)
        {
            lock (mHeld)
                mHeld.Remove(obj);
        }
    }
}
