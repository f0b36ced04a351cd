/*
 * Lazily creates and caches printer objects, keyed by the ids the base factory reports, behind one
 * shared instance. GetConsumers fills in any uncached ids in parallel, then returns a list copied
 * from the cache.
 */
using Velneto.RISr2.Lib;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Velneto.RISr2.velvoNor.DefaultPrintersManagement
{
    public class DefaultPrintersFactory : BaseFactory
    {
        private ConcurrentDictionary<string, IDefaultPrinter> _loadedCosumers { get; set; }
        private static readonly DefaultPrintersFactory _instance = new DefaultPrintersFactory();
        public static DefaultPrintersFactory Instance => _instance;
        private DefaultPrintersFactory() : base(typeof(IDefaultPrinter))
        {
            _loadedCosumers = new ConcurrentDictionary<string, IDefaultPrinter>();
        }

        public List<IDefaultPrinter> GetConsumers()
        {
            List<string> objectsIds = GetObjectsIds();

            Parallel.ForEach(objectsIds, Id =>
            {
                if (!_loadedCosumers.ContainsKey(Id))
                {
                    IDefaultPrinter defaultPrinter = (IDefaultPrinter)getObject(Id);
                    // If a concurrent call has already added this id, TryAdd keeps that first
                    // object and this one is discarded.
                    _loadedCosumers.TryAdd(Id, defaultPrinter);
                }
            });

            // Cached entries are never removed here, so ids no longer reported still appear, and
            // the list order is unspecified.
            return _loadedCosumers.Values.ToList();
        }
    }
}
