// Knowledge base categories, kept in the application cache (CacheItem.KBCategories) as category id → category. The
// cached dictionary is also the lock pages take while they read it.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LS.Enums;
using LS.Models.Helpdesk;

namespace LS.Controllers.Helpdesk
{
    public static class KBCategoryController
    {
        public static Dictionary<int, KBCategory> GetCachedKbCategories()
        {
            if (CacheController.GetFromCache(CacheItem.KBCategories) is Dictionary<int, KBCategory> cached) return cached;
            var categories = new Dictionary<int, KBCategory>();
            foreach (DataRow r in DB.ExecuteDataset("SELECT htblknowledgebasecategories.kbcatid, htblknowledgebasecategories.name, htblknowledgebasecategories.color, htblknowledgebasecategories.useraccess, " +
                                                    "(SELECT COUNT(*) FROM htblknowledgebase WHERE htblknowledgebase.kbcatid = htblknowledgebasecategories.kbcatid) AS articles " +
                                                    "FROM htblknowledgebasecategories ORDER BY htblknowledgebasecategories.sortorder, htblknowledgebasecategories.name").Rows)
            {
                var id = Convert.ToInt32(r["kbcatid"]);
                categories[id] = new KBCategory { KBCatergoryID = id, Name = r["name"] as string ?? "", Color = r["color"] as string ?? "", UserAccess = Convert.ToBoolean(r["useraccess"]), ArticleCount = Convert.ToInt32(r["articles"]) };
            }
            foreach (DataRow r in DB.ExecuteDataset("SELECT kbcatid, teamid, editaccess FROM htblknowledgebaseteams").Rows)
                if (categories.TryGetValue(Convert.ToInt32(r["kbcatid"]), out var category)) category.TeamAccess[Convert.ToInt32(r["teamid"])] = Convert.ToBoolean(r["editaccess"]);
            CacheController.SetCacheItem(CacheItem.KBCategories, categories);
            return categories;
        }

        /// <summary>One cached category; null when there is none with this id.</summary>
        public static KBCategory GetCachedKbCategory(int kbcatid) => GetCachedKbCategories().TryGetValue(kbcatid, out var category) ? category : null;

        /// <summary>Session key of the categories the signed-in user may read: category id → the user may add articles there.</summary>
        public const string SessionKey = "kbcategories";

        /// <summary>The categories the user may read (open to every user, or to a team of the agent), each with whether the
        /// user may add articles there (a user allowed to edit the knowledge base, or an agent whose team may edit there).</summary>
        public static Dictionary<int, bool> GetUserKbCategories(User user)
        {
            var editKb = user.IsInRole(Permission.EditKB);
            var teams = user.IsAgent()
                ? DB.ExecuteDataset("SELECT teamid FROM htblagentteam WHERE agentid = @agent", DB.NewDBParameter("@agent", user.AgentId)).Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["teamid"])).ToList()
                : new List<int>();
            return GetClonedCachedKbCategories().Values.Where(c => c.UserAccess || teams.Any(c.TeamAccess.ContainsKey))
                .ToDictionary(c => c.KBCatergoryID, c => editKb || teams.Any(t => c.TeamAccess.TryGetValue(t, out var edit) && edit));
        }

        /// <summary>A copy of the cached categories the caller may use without holding the cache lock.</summary>
        public static Dictionary<int, KBCategory> GetClonedCachedKbCategories()
        {
            var cached = GetCachedKbCategories();
            lock (cached) return cached.ToDictionary(x => x.Key, x => x.Value.Clone());
        }
    }
}
