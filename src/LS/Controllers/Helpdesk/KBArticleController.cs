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

        /// <summary>Every article with its category, by id (a fresh copy the caller may change).</summary>
        public static System.Collections.Generic.Dictionary<int, KBArticle> GetClonedCachedArticles()
        {
            var categories = KBCategoryController.GetClonedCachedKbCategories();
            var articles = new System.Collections.Generic.Dictionary<int, KBArticle>();
            foreach (DataRow r in DB.ExecuteDataset("SELECT kbid, kbcatid, title, message, added, altered, createdby, alteredby FROM htblknowledgebase").Rows)
            {
                categories.TryGetValue(Convert.ToInt32(r["kbcatid"]), out var category);
                var id = Convert.ToInt32(r["kbid"]);
                articles[id] = new KBArticle
                {
                    KBArticleID = id, Category = category ?? new KBCategory(), Name = r["title"] as string ?? "", Message = r["message"] as string ?? "",
                    Added = Convert.ToDateTime(r["added"]), Altered = r["altered"] == DBNull.Value ? default : Convert.ToDateTime(r["altered"]),
                    CreatedBy = Convert.ToInt32(r["createdby"]), AlteredBy = r["alteredby"] == DBNull.Value ? 0 : Convert.ToInt32(r["alteredby"]),
                };
            }
            return articles;
        }

        /// <summary>The article's attachments (filename, contentid, uid); "dontshow" is 1 for the ones shown inline in its text.</summary>
        public static DataTable GetAttachments(int kbId) =>
            DB.ExecuteDataset("SELECT htblknowledgebaseattachments.filename, htblknowledgebaseattachments.contentid, htblfiles.uid, " +
                              "CASE WHEN IFNULL(htblknowledgebaseattachments.contentid, '') = '' THEN 0 ELSE 1 END AS dontshow " +
                              "FROM htblknowledgebaseattachments INNER JOIN htblfiles ON htblknowledgebaseattachments.fileid = htblfiles.fileid " +
                              "WHERE htblknowledgebaseattachments.kbid = @kbid", DB.NewDBParameter("@kbid", kbId));
    }
}
