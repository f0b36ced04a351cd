using System.Collections.Generic;

namespace CacheImplementation
{
    /// <summary>A process-wide name/value cache, plus the file schema of the logged-in user.</summary>
    public class SimpleCache
    {
        private static readonly SimpleCache mInstance = new SimpleCache();
        private readonly Dictionary<string, object> mItems = new Dictionary<string, object>();

        public static decimal FileSchema { get; set; }

        public static SimpleCache getInstance()
        {
            return mInstance;
        }

        /// <summary>The cached value, or null when nothing is cached under the name.</summary>
        public object this[string name]
        {
            get { lock (mItems) { object value; return mItems.TryGetValue(name, out value) ? value : null; } }
            set { lock (mItems) { mItems[name] = value; } }
        }
    }
}
