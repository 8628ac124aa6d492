/*
 * Holds one MemoryCache, built with default options at construction, and exposes it through Cache;
 * this class never adds or reads entries itself.
 */
using Microsoft.Extensions.Caching.Memory;

namespace Miletra.Discovery.Hub.Application.Sensors
{
    public class SensorMemoryCache : ISensorMemoryCache
    {
        private IMemoryCache _cache;
        public SensorMemoryCache() => SetCache(new MemoryCache(new MemoryCacheOptions()));

        public IMemoryCache Cache => _cache;

        private void SetCache(IMemoryCache cache)
        {
            _cache = cache;
        }
    }
}
