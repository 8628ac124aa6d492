// The console's languages (tsysLanguages), kept in the application cache (CacheItem.Languages) as language id → model.
using System;
using System.Collections.Generic;
using System.Data;
using LS.Enums;
using LS.Models;

namespace LS.Controllers
{
    public static class LanguageController
    {
        public static Dictionary<int, LanguageModel> GetCachedLanguages()
        {
            if (CacheController.GetFromCache(CacheItem.Languages) is Dictionary<int, LanguageModel> cached) return cached;
            var languages = new Dictionary<int, LanguageModel>();
            foreach (DataRow r in DB.ExecuteDataset("SELECT LanguageId, Name, EnglishName, Enabled FROM tsysLanguages ORDER BY LanguageId").Rows)
                languages[Convert.ToInt32(r["LanguageId"])] = new LanguageModel
                {
                    LanguageId = Convert.ToInt32(r["LanguageId"]), Name = r["Name"] as string, EnglishName = r["EnglishName"] as string, Enabled = Convert.ToBoolean(r["Enabled"]),
                };
            CacheController.SetCacheItem(CacheItem.Languages, languages);
            return languages;
        }
    }
}
