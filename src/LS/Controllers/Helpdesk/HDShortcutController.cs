// The helpdesk keyboard shortcuts (htblshortcuts), kept in the application cache: CacheItem.Shortcuts holds the
// lock object readers take, the shortcuts themselves are copied out under it.
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Caching;
using LS.Enums;
using LS.Models.Helpdesk;

namespace LS.Controllers.Helpdesk
{
    public static class HDShortcutController
    {
        private const string ShortcutsKey = "LS.HDShortcuts";

        /// <summary>Makes sure the lock object and the shortcuts are in the cache.</summary>
        public static void EnsureCached()
        {
            if (CacheController.GetFromCache(CacheItem.Shortcuts) == null) CacheController.SetCacheItem(CacheItem.Shortcuts, new object());
            lock (CacheController.GetFromCache(CacheItem.Shortcuts))
            {
                if (HttpRuntime.Cache[ShortcutsKey] != null) return;
                var shortcuts = new SortedDictionary<int, HDShortcut>();
                foreach (DataRow r in DB.ExecuteDataset("SELECT ShortcutID, Code, Effect FROM htblshortcuts ORDER BY ShortcutID").Rows)
                    shortcuts[Convert.ToInt32(r["ShortcutID"])] = new HDShortcut { ShortcutID = Convert.ToInt32(r["ShortcutID"]), Code = r["Code"] as string, Effect = r["Effect"] as string };
                HttpRuntime.Cache.Insert(ShortcutsKey, shortcuts, null, Cache.NoAbsoluteExpiration, Cache.NoSlidingExpiration, CacheItemPriority.NotRemovable, null);
            }
        }

        /// <summary>A copy of the cached shortcuts (id → shortcut); callers hold the CacheItem.Shortcuts lock.</summary>
        public static SortedDictionary<int, HDShortcut> GetClonedCachedShortcuts()
        {
            EnsureCached();
            var copy = new SortedDictionary<int, HDShortcut>();
            foreach (var s in (SortedDictionary<int, HDShortcut>)HttpRuntime.Cache[ShortcutsKey])
                copy[s.Key] = new HDShortcut { ShortcutID = s.Value.ShortcutID, Code = s.Value.Code, Effect = s.Value.Effect };
            return copy;
        }
    }
}
