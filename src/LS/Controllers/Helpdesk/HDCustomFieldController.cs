// Helpdesk custom ticket fields (htblcustomfields), kept in the application cache (CacheItem.HDCustomFields).
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LS.Enums;
using LS.Models.Helpdesk;

namespace LS.Controllers.Helpdesk
{
    public static class HDCustomFieldController
    {
        public static Dictionary<int, HDCustomField> GetCachedCustomFields()
        {
            if (CacheController.GetFromCache(CacheItem.HDCustomFields) is Dictionary<int, HDCustomField> cached) return cached;
            var fields = new Dictionary<int, HDCustomField>();
            foreach (DataRow r in DB.ExecuteDataset("SELECT fieldid, name, type, data FROM htblcustomfields ORDER BY name").Rows)
            {
                var id = Convert.ToInt32(r["fieldid"]);
                fields[id] = new HDCustomField { FieldID = id, Name = r["name"].ToString(), Type = (CustomFieldType)Convert.ToInt32(r["type"]), Data = r["data"].ToString() };
            }
            CacheController.SetCacheItem(CacheItem.HDCustomFields, fields);
            return fields;
        }

        public static Dictionary<int, HDCustomField> GetClonedCachedCustomFields() => GetCachedCustomFields().ToDictionary(f => f.Key, f => f.Value);

        public static bool ExistsInCache(int fieldId) => GetCachedCustomFields().ContainsKey(fieldId);
    }
}
