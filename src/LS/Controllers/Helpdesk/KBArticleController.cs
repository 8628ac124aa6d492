// Knowledge base articles (htblknowledgebase) by id.
using System;
using System.Data;
using LS.Models.Helpdesk;

namespace LS.Controllers.Helpdesk
{
    public static class KBArticleController
    {
        /// <summary>The article with its category; null when there is none with this id.</summary>
        public static KBArticle GetCachedArticle(int kbId)
        {
            var rows = DB.ExecuteDataset("SELECT kbid, kbcatid, title, message, added, altered, createdby, alteredby FROM htblknowledgebase WHERE kbid = @kbid",
                DB.NewDBParameter("@kbid", kbId)).Rows;
            if (rows.Count == 0) return null;
            var r = rows[0];
            KBCategoryController.GetClonedCachedKbCategories().TryGetValue(Convert.ToInt32(r["kbcatid"]), out var category);
            return new KBArticle
            {
                KBArticleID = kbId,
                Category = category ?? new KBCategory(),
                Name = r["title"] as string ?? "",
                Message = r["message"] as string ?? "",
                Added = Convert.ToDateTime(r["added"]),
                Altered = r["altered"] == DBNull.Value ? default : Convert.ToDateTime(r["altered"]),
                CreatedBy = Convert.ToInt32(r["createdby"]),
                AlteredBy = r["alteredby"] == DBNull.Value ? 0 : Convert.ToInt32(r["alteredby"]),
            };
        }
    }
}
