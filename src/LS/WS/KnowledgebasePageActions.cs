// Posts of the knowledge base page (Knowledgebase/KnowledgebasePageActions.aspx): action=setkbsearch keeps the search text
// (field "search", HTML-escaped and URL-encoded by the page's script) in Session["kbsrch"], where Default.aspx?srch=1 reads it;
// the "Add article" (action=addknowledge: title, category, text, files kbfiles) and "Edit" (action=editkbarticle&kbid=: name,
// category, text, files kbfiles, filestodelete) dialogs save an article, delkbarticle&kbid= deletes one; the "Add article" dialog of a
// ticket (action=addknowledgebytick&tick=: title, category, text, kbfiles and the ticket's files to keep: all but those filestodelete lists
// by file id) makes one from the ticket, the "Alter language data" dialog (action=editkblang: id, lang<id>, lang<id>x) keeps its translations.
// An article is written by holders of CONFIG_KNOWLEDGEBASE, or by a user whose Session["kbcategories"] lets them add to its category.
// GET getattachment&fileuid=&kbid= answers an attachment of an article the user may read (404 else); getkbcatamounts the
// readable categories as [id, name, number of articles].
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using LS.Enums;

namespace LS.WS
{
    public static class KnowledgebasePageActions
    {
        public static void Load(object sender, EventArgs e)
        {
            var context = HttpContext.Current;
            var request = context.Request;
            if (request.HttpMethod != "POST")
            {
                if (request["action"] == "getattachment") GetAttachment(context);
                else if (request["action"] == "getkbcatamounts")
                {
                    var readable = Controllers.Helpdesk.KBCategoryController.GetUserKbCategories(User.Current());
                    var amounts = Controllers.Helpdesk.KBCategoryController.GetClonedCachedKbCategories().Values.Where(c => readable.ContainsKey(c.KBCatergoryID))
                        .Select(c => new object[] { c.KBCatergoryID, HttpUtility.HtmlEncode(c.GetNameTranslation()), c.ArticleCount });
                    Answer(context, Newtonsoft.Json.JsonConvert.SerializeObject(new { Error = false, Emsg = "", AddedRows = amounts }));
                }
                return;
            }
            string reply;
            switch (request["action"])
            {
                case "setkbsearch":
                    context.Session["kbsrch"] = request.Form["search"] ?? "";
                    reply = Reply(null, null);
                    break;
                case "addknowledge":
                case "editkbarticle":
                    reply = SaveArticle(context, request["action"] == "addknowledge");
                    break;
                case "addknowledgebytick":
                    if (!int.TryParse(request["tick"], out var ticket) || !Controllers.Helpdesk.TicketController.HasTicketAccess(ticket)) { reply = Reply(Tr.Do("You do not have access to this ticket"), null); break; }
                    reply = SaveArticle(context, true, ticket);
                    break;
                case "editkblang":
                    var translated = int.TryParse(request.Form["id"], out var translatedId) ? Controllers.Helpdesk.KBArticleController.GetCachedArticle(translatedId) : null;
                    if (translated == null) { reply = Reply(Tr.Do("Article not found"), null); break; }
                    if (!MayWrite(context, translated.Category.KBCatergoryID)) { reply = Reply(Tr.Do("You do not have permission to do this"), null); break; }
                    Controllers.Helpdesk.KBArticleController.SaveTranslations(translated, request.Form);
                    reply = Reply(null, null);
                    break;
                case "delkbarticle":
                    var article = long.TryParse(request["kbid"], out var kbid) ? Controllers.Helpdesk.KBArticleController.GetCachedArticle((int)kbid) : null;
                    if (article == null) { reply = Reply(Tr.Do("Article not found"), null); break; }
                    if (!MayWrite(context, article.Category.KBCatergoryID)) { reply = Reply(Tr.Do("You do not have permission to do this"), null); break; }
                    Controllers.Helpdesk.KBArticleController.Delete(kbid);
                    Controllers.CacheController.SetCacheItem(CacheItem.KBCategories, null);
                    Controllers.Helpdesk.KBCategoryController.GetCachedKbCategories();
                    reply = Reply(null, null);
                    break;
                default:
                    return;
            }
            Answer(context, reply);
        }

        private static void Answer(HttpContext context, string reply)
        {
            context.Response.Clear();
            context.Response.ContentType = "text/plain";
            context.Response.Write(reply);
            context.Response.End();
        }

        private static bool MayWrite(HttpContext context, int catid) =>
            User.Current().IsInRole(Permission.CONFIG_KNOWLEDGEBASE) ||
            context.Session[Controllers.Helpdesk.KBCategoryController.SessionKey] is Dictionary<int, bool> mayAdd && mayAdd.TryGetValue(catid, out var allowed) && allowed;

        private static void GetAttachment(HttpContext context)
        {
            int.TryParse(context.Request["kbid"], out var kbid);
            var article = Controllers.Helpdesk.KBArticleController.GetCachedArticle(kbid);
            var file = article != null && Controllers.Helpdesk.KBCategoryController.GetUserKbCategories(User.Current()).ContainsKey(article.Category.KBCatergoryID)
                ? Controllers.Helpdesk.KBArticleController.GetFile(kbid, context.Request["fileuid"]) : null;
            var response = context.Response;
            response.Clear();
            if (file == null)
            {
                response.StatusCode = 404;
                response.ContentType = "text/plain";
                response.Write(Tr.Do("File not found"));
            }
            else
            {
                response.ContentType = MimeMapping.GetMimeMapping(file.Item1);
                response.AddHeader("Content-Disposition", "attachment; filename=\"" + file.Item1.Replace("\"", "") + "\"");
                response.BinaryWrite(file.Item2);
            }
            response.End();
        }

        private static string SaveArticle(HttpContext context, bool add, int fromTicket = 0)
        {
            var form = context.Request.Form;
            var title = (form[add ? "title" : "name"] ?? "").Trim();
            if (title == "") return Reply(Tr.Do("Please enter a title"), null);
            if (!int.TryParse(form["category"], out var catid) || !Controllers.Helpdesk.KBCategoryController.GetCachedKbCategories().ContainsKey(catid))
                return Reply(Tr.Do("Category not found"), null);
            var user = User.Current();
            if (!MayWrite(context, catid)) return Reply(Tr.Do("You do not have permission to do this"), null);
            long kbid;
            if (add)
                kbid = Convert.ToInt64(DB.ExecuteScalar("INSERT INTO htblknowledgebase (kbcatid, title, message, added, createdby) VALUES (@catid, @title, @message, NOW(), @user); SELECT LAST_INSERT_ID();",
                    DB.NewDBParameter("@catid", catid), DB.NewDBParameter("@title", title), DB.NewDBParameter("@message", form["text"] ?? ""), DB.NewDBParameter("@user", user.UserId)));
            else if (!long.TryParse(context.Request["kbid"], out kbid) ||
                     DB.ExecuteNonQuery("UPDATE htblknowledgebase SET kbcatid = @catid, title = @title, message = @message, altered = NOW(), alteredby = @user WHERE kbid = @kbid",
                         DB.NewDBParameter("@catid", catid), DB.NewDBParameter("@title", title), DB.NewDBParameter("@message", form["text"] ?? ""),
                         DB.NewDBParameter("@user", user.UserId), DB.NewDBParameter("@kbid", kbid)) == 0)
                return Reply(Tr.Do("Article not found"), null);
            if (!add) Controllers.Helpdesk.KBArticleController.DeleteFiles(kbid, form["filestodelete"]);
            Controllers.Helpdesk.KBArticleController.SaveFiles(kbid, context.Request);
            if (fromTicket > 0) // the ticket's attachments the dialog kept
            {
                var dropped = (form["filestodelete"] ?? "").Split(new[] { "|||" }, StringSplitOptions.RemoveEmptyEntries);
                foreach (System.Data.DataRow file in DB.ExecuteDataset("SELECT DISTINCT htblattachements.fileid, htblattachements.filename FROM htblattachements " +
                             "INNER JOIN htblnotes ON htblnotes.noteid = htblattachements.noteid WHERE htblnotes.ticketid = @tid", DB.NewDBParameter("@tid", fromTicket)).Rows)
                    if (!dropped.Contains(file["fileid"].ToString()))
                        DB.ExecuteNonQuery("INSERT INTO htblknowledgebaseattachments (kbid, fileid, filename, contentid) VALUES (@kbid, @fileid, @name, @contentid)",
                            DB.NewDBParameter("@kbid", kbid), DB.NewDBParameter("@fileid", file["fileid"]), DB.NewDBParameter("@name", file["filename"]),
                            DB.NewDBParameter("@contentid", kbid + "_" + file["filename"]));
            }
            Controllers.CacheController.SetCacheItem(CacheItem.KBCategories, null);   // article counts; reloaded at once, as pages lock the cached item
            Controllers.Helpdesk.KBCategoryController.GetCachedKbCategories();
            return Reply(null, "[[" + catid + "," + kbid + "]]");
        }

        private static string Reply(string error, string addedRows) =>
            "{\"Error\":" + (error != null ? "true" : "false") + ",\"Emsg\":\"" + HttpUtility.JavaScriptStringEncode(error ?? "") + "\"" +
            (addedRows != null ? ",\"AddedRows\":" + addedRows : "") + "}";
    }
}
