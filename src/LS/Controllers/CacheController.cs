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

        /// <summary>One attribute (name, icon, colour) of the helpdesk ticket type or state with id <paramref name="id"/>
        /// (htbltickettypes, htblticketstates); <paramref name="defaultValue"/> when there is none.</summary>
        public static string GetItemFromCache(CacheItem item, TranslationAttribute attribute, string id, string defaultValue = null)
        {
            var table = item == CacheItem.HDTICKETTYPES
                ? DB.ExecuteDataset("SELECT tickettypeid AS id, typename AS name, icon, '' AS color FROM htbltickettypes")
                : DB.ExecuteDataset("SELECT ticketstateid AS id, statename AS name, '' AS icon, color FROM htblticketstates");
            foreach (System.Data.DataRow row in table.Rows)
                if (row["id"].ToString() == id)
                    switch (attribute)
                    {
                        case TranslationAttribute.Icon: return row["icon"].ToString();
                        case TranslationAttribute.Color: return row["color"].ToString();
                        default: return Tr.Do(row["name"].ToString());
                    }
            return defaultValue;
        }

        public static void SetCacheItem(CacheItem item, object value)
        {
            HttpRuntime.Cache.Remove(Key(item)); // (Mono's cache breaks when an entry is inserted over itself)
            if (value != null) HttpRuntime.Cache.Insert(Key(item), value, null, Cache.NoAbsoluteExpiration, Cache.NoSlidingExpiration, CacheItemPriority.NotRemovable, null);
        }
    }
}
