// Application-wide values shared by all requests (session list, lock object, licence, versions), kept in the
// ASP.NET runtime cache without expiry.
using System.Web;
using System.Web.Caching;
using LS.Enums;

namespace LS.Controllers
{
    public static class CacheController
    {
        private static string Key(CacheItem item) => "LS.CacheItem." + item;

        public static object GetFromCache(CacheItem item) => HttpRuntime.Cache[Key(item)];

        public static void SetCacheItem(CacheItem item, object value)
        {
            HttpRuntime.Cache.Remove(Key(item)); // (Mono's cache breaks when an entry is inserted over itself)
            if (value != null) HttpRuntime.Cache.Insert(Key(item), value, null, Cache.NoAbsoluteExpiration, Cache.NoSlidingExpiration, CacheItemPriority.NotRemovable, null);
        }
    }
}
