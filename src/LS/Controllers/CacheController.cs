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
                ? DB.ExecuteDataset("SELECT tickettypeid AS id, typename AS name, icon, '' AS color, '' AS username, '' AS userdomain FROM htbltickettypes")
                : item == CacheItem.Teams ? DB.ExecuteDataset("SELECT teamid AS id, teamname AS name, '' AS icon, color, '' AS username, '' AS userdomain FROM htblteams")
                : item == CacheItem.Priorities ? DB.ExecuteDataset("SELECT priorityid AS id, priorityname AS name, '' AS icon, color, '' AS username, '' AS userdomain FROM htblpriorities") // WR-5
                : item == CacheItem.Users ? DB.ExecuteDataset("SELECT userid AS id, IFNULL(name, username) AS name, '' AS icon, '' AS color, username, userdomain FROM htblusers")
                : DB.ExecuteDataset("SELECT ticketstateid AS id, statename AS name, '' AS icon, color, '' AS username, '' AS userdomain FROM htblticketstates");
            foreach (System.Data.DataRow row in table.Rows)
                if (row["id"].ToString() == id)
                    switch (attribute)
                    {
                        case TranslationAttribute.Icon: return row["icon"].ToString();
                        case TranslationAttribute.Color: return row["color"].ToString();
                        case TranslationAttribute.Username: return row["username"].ToString();
                        case TranslationAttribute.UserDomain: return row["userdomain"].ToString();
                        default: return Tr.Do(row["name"].ToString());
                    }
            return defaultValue;
        }

        /// <summary>GetItemFromCache as the user page's helpdesk tab calls it, naming the user (a WebUser) the text is for (Tr.Do already
        /// translates for the signed-in user).</summary>
        public static string GetItemFromCache(CacheItem item, TranslationAttribute attribute, string id, object user) => GetItemFromCache(item, attribute, id);

        public static void SetCacheItem(CacheItem item, object value)
        {
            HttpRuntime.Cache.Remove(Key(item)); // (Mono's cache breaks when an entry is inserted over itself)
            if (value != null) HttpRuntime.Cache.Insert(Key(item), value, null, Cache.NoAbsoluteExpiration, Cache.NoSlidingExpiration, CacheItemPriority.NotRemovable, null);
        }
    }
}
