// Knowledge base articles (htblknowledgebase) by id.
using System;
using System.Data;
using System.Web;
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
            return WithTranslations(new KBArticle
            {
                KBArticleID = kbId,
                Category = category ?? new KBCategory(),
                Name = r["title"] as string ?? "",
                Message = r["message"] as string ?? "",
                Added = Convert.ToDateTime(r["added"]),
                Altered = r["altered"] == DBNull.Value ? default : Convert.ToDateTime(r["altered"]),
                CreatedBy = Convert.ToInt32(r["createdby"]),
                AlteredBy = r["alteredby"] == DBNull.Value ? 0 : Convert.ToInt32(r["alteredby"]),
            });
        }

        // the article's title and text per language (htblknowledgebasetranslations, the knowledge base page's "Alter language data" dialog)
        private static KBArticle WithTranslations(KBArticle article)
        {
            foreach (DataRow t in DB.ExecuteDataset("SELECT languageid, title, message FROM htblknowledgebasetranslations WHERE kbid = @kbid", DB.NewDBParameter("@kbid", article.KBArticleID)).Rows)
            {
                article.NameTranslations[Convert.ToInt32(t["languageid"])] = t["title"].ToString();
                article.MessageTranslations[Convert.ToInt32(t["languageid"])] = t["message"].ToString();
            }
            return article;
        }

        /// <summary>The title and text of the article in each enabled language from the language dialog's fields lang&lt;id&gt; and
        /// lang&lt;id&gt;x; one the same as the article's own (the dialog shows that where there is none) or empty is none.</summary>
        public static void SaveTranslations(KBArticle article, System.Collections.Specialized.NameValueCollection form)
        {
            foreach (var language in LanguageController.GetCachedLanguages().Values)
            {
                if (!language.Enabled || form["lang" + language.LanguageId] == null) continue;
                var title = form["lang" + language.LanguageId].Trim();
                var message = form["lang" + language.LanguageId + "x"] ?? "";
                if (title == article.Name) title = "";
                if (message == article.Message) message = "";
                var kb = DB.NewDBParameter("@kbid", article.KBArticleID);
                if (title == "" && message == "")
                    DB.ExecuteNonQuery("DELETE FROM htblknowledgebasetranslations WHERE kbid = @kbid AND languageid = @lang", kb, DB.NewDBParameter("@lang", language.LanguageId));
                else
                    DB.ExecuteNonQuery("REPLACE INTO htblknowledgebasetranslations (kbid, languageid, title, message) VALUES (@kbid, @lang, @title, @message)", kb,
                        DB.NewDBParameter("@lang", language.LanguageId), DB.NewDBParameter("@title", title), DB.NewDBParameter("@message", message));
            }
        }

        /// <summary>Every article with its category, by id (a fresh copy the caller may change).</summary>
        public static System.Collections.Generic.Dictionary<int, KBArticle> GetClonedCachedArticles()
        {
            var categories = KBCategoryController.GetClonedCachedKbCategories();
            var articles = new System.Collections.Generic.Dictionary<int, KBArticle>();
            foreach (DataRow r in DB.ExecuteDataset("SELECT kbid, kbcatid, title, message, added, altered, createdby, alteredby FROM htblknowledgebase ORDER BY sortorder, kbid").Rows)
            {
                categories.TryGetValue(Convert.ToInt32(r["kbcatid"]), out var category);
                var id = Convert.ToInt32(r["kbid"]);
                articles[id] = WithTranslations(new KBArticle
                {
                    KBArticleID = id, Category = category ?? new KBCategory(), Name = r["title"] as string ?? "", Message = r["message"] as string ?? "",
                    Added = Convert.ToDateTime(r["added"]), Altered = r["altered"] == DBNull.Value ? default : Convert.ToDateTime(r["altered"]),
                    CreatedBy = Convert.ToInt32(r["createdby"]), AlteredBy = r["alteredby"] == DBNull.Value ? 0 : Convert.ToInt32(r["alteredby"]),
                });
            }
            return articles;
        }

        /// <summary>The article's attachments (filename, contentid, uid); "dontshow" is 1 for the ones shown inline in its text
        /// (its content id in the text) unless the setting showkbembeddedimages lists those too.</summary>
        public static DataTable GetAttachments(int kbId) =>
            DB.ExecuteDataset("SELECT htblknowledgebaseattachments.filename, htblknowledgebaseattachments.contentid, htblfiles.uid, " +
                              "CASE WHEN IFNULL(htblknowledgebaseattachments.contentid, '') <> '' AND INSTR(IFNULL(htblknowledgebase.message, ''), htblknowledgebaseattachments.contentid) > 0 " +
                              "AND (SELECT showkbembeddedimages FROM htblsettings LIMIT 1) = 0 THEN 1 ELSE 0 END AS dontshow " +
                              "FROM htblknowledgebaseattachments INNER JOIN htblfiles ON htblknowledgebaseattachments.fileid = htblfiles.fileid " +
                              "INNER JOIN htblknowledgebase ON htblknowledgebase.kbid = htblknowledgebaseattachments.kbid " +
                              "WHERE htblknowledgebaseattachments.kbid = @kbid", DB.NewDBParameter("@kbid", kbId));

        /// <summary>Keeps the files the article dialogs post (file fields "kbfiles", one per file the MultiFile list holds) as
        /// attachments of the article: the content in htblfiles (one row per distinct content, by its SHA-256), the name and
        /// the content id "kbid_filename" the edit dialogs look for in the text in htblknowledgebaseattachments.</summary>
        public static void SaveFiles(long kbId, HttpRequest request)
        {
            for (var i = 0; i < request.Files.Count; i++)
            {
                var file = request.Files[i];
                if (request.Files.AllKeys[i] != "kbfiles" || file.ContentLength == 0 || string.IsNullOrEmpty(file.FileName)) continue;
                var data = new byte[file.ContentLength];
                file.InputStream.Read(data, 0, data.Length);
                string hash;
                using (var sha = System.Security.Cryptography.SHA256.Create()) hash = BitConverter.ToString(sha.ComputeHash(data)).Replace("-", "").ToLowerInvariant();
                var fileId = DB.ExecuteScalar("SELECT fileid FROM htblfiles WHERE bithash = @hash LIMIT 1", DB.NewDBParameter("@hash", hash)) ??
                             DB.ExecuteScalar("INSERT INTO htblfiles (uid, bithash, data) VALUES (@uid, @hash, @data); SELECT LAST_INSERT_ID();",
                                 DB.NewDBParameter("@uid", Guid.NewGuid().ToString("N")), DB.NewDBParameter("@hash", hash), DB.NewDBParameter("@data", data));
                var name = System.IO.Path.GetFileName(file.FileName.Replace('\\', '/'));
                DB.ExecuteNonQuery("INSERT INTO htblknowledgebaseattachments (kbid, fileid, filename, contentid) VALUES (@kbid, @fileid, @name, @contentid)",
                    DB.NewDBParameter("@kbid", kbId), DB.NewDBParameter("@fileid", Convert.ToInt64(fileId)), DB.NewDBParameter("@name", name), DB.NewDBParameter("@contentid", kbId + "_" + name));
            }
        }

        /// <summary>Removes the attachments the edit dialogs list in "filestodelete" ("|||" before each content id).</summary>
        public static void DeleteFiles(long kbId, string filesToDelete)
        {
            foreach (var contentId in (filesToDelete ?? "").Split(new[] { "|||" }, StringSplitOptions.RemoveEmptyEntries))
                DB.ExecuteNonQuery("DELETE FROM htblknowledgebaseattachments WHERE kbid = @kbid AND contentid = @contentid", DB.NewDBParameter("@kbid", kbId), DB.NewDBParameter("@contentid", contentId));
            DropUnusedFiles();
        }

        /// <summary>Deletes the article with its attachments; false when there is none with this id.</summary>
        public static bool Delete(long kbId)
        {
            DB.ExecuteNonQuery("DELETE FROM htblknowledgebaseattachments WHERE kbid = @kbid", DB.NewDBParameter("@kbid", kbId));
            DB.ExecuteNonQuery("DELETE FROM htblknowledgebasetranslations WHERE kbid = @kbid", DB.NewDBParameter("@kbid", kbId));
            var deleted = DB.ExecuteNonQuery("DELETE FROM htblknowledgebase WHERE kbid = @kbid", DB.NewDBParameter("@kbid", kbId)) > 0;
            DropUnusedFiles();
            return deleted;
        }

        // the kept contents no attachment uses any more (only the ones kept here: a file without content is another part's)
        private static void DropUnusedFiles() =>
            DB.ExecuteNonQuery("DELETE FROM htblfiles WHERE data IS NOT NULL AND fileid NOT IN (SELECT fileid FROM htblknowledgebaseattachments) AND fileid NOT IN (SELECT fileid FROM htblattachements)");

        /// <summary>An attachment of the article by its file uid: its name and content; null when the article has none such.</summary>
        public static Tuple<string, byte[]> GetFile(int kbId, string fileUid)
        {
            var rows = DB.ExecuteDataset("SELECT htblknowledgebaseattachments.filename, htblfiles.data FROM htblknowledgebaseattachments INNER JOIN htblfiles ON htblfiles.fileid = htblknowledgebaseattachments.fileid " +
                                         "WHERE htblknowledgebaseattachments.kbid = @kbid AND htblfiles.uid = @uid LIMIT 1", DB.NewDBParameter("@kbid", kbId), DB.NewDBParameter("@uid", fileUid ?? "")).Rows;
            return rows.Count == 0 || rows[0]["data"] == DBNull.Value ? null : Tuple.Create(rows[0]["filename"].ToString(), (byte[])rows[0]["data"]);
        }
    }
}
