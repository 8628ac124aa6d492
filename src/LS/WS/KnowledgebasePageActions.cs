// Posts of the knowledge base page (Knowledgebase/KnowledgebasePageActions.aspx): action=setkbsearch keeps the search text
// (field "search", HTML-escaped and URL-encoded by the page's script) in Session["kbsrch"], where Default.aspx?srch=1 reads it;
// the "Add article" (action=addknowledge) and "Edit" (action=editkbarticle, field id) dialogs post title, category and text.
// An article is written by holders of CONFIG_KNOWLEDGEBASE, or by a user whose Session["kbcategories"] lets them add to its category.
using System;
using System.Collections.Generic;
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
            if (request.HttpMethod != "POST") return;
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
                default:
                    return;
            }
            context.Response.Clear();
            context.Response.ContentType = "text/plain";
            context.Response.Write(reply);
            context.Response.End();
        }

        private static string SaveArticle(HttpContext context, bool add)
        {
            var form = context.Request.Form;
            var title = (form["title"] ?? "").Trim();
            if (title == "") return Reply(Tr.Do("Please enter a title"), null);
            if (!int.TryParse(form["category"], out var catid) || !Controllers.Helpdesk.KBCategoryController.GetCachedKbCategories().ContainsKey(catid))
                return Reply(Tr.Do("Category not found"), null);
            var user = User.Current();
            if (!user.IsInRole(Permission.CONFIG_KNOWLEDGEBASE) &&
                !(context.Session[Controllers.Helpdesk.KBCategoryController.SessionKey] is Dictionary<int, bool> mayAdd && mayAdd.TryGetValue(catid, out var allowed) && allowed))
                return Reply(Tr.Do("You do not have permission to do this"), null);
            long kbid;
            if (add)
                kbid = Convert.ToInt64(DB.ExecuteScalar("INSERT INTO htblknowledgebase (kbcatid, title, message, added, createdby) VALUES (@catid, @title, @message, NOW(), @user); SELECT LAST_INSERT_ID();",
                    DB.NewDBParameter("@catid", catid), DB.NewDBParameter("@title", title), DB.NewDBParameter("@message", form["text"] ?? ""), DB.NewDBParameter("@user", user.UserId)));
            else if (!long.TryParse(form["id"] ?? context.Request["id"], out kbid) ||
                     DB.ExecuteNonQuery("UPDATE htblknowledgebase SET kbcatid = @catid, title = @title, message = @message, altered = NOW(), alteredby = @user WHERE kbid = @kbid",
                         DB.NewDBParameter("@catid", catid), DB.NewDBParameter("@title", title), DB.NewDBParameter("@message", form["text"] ?? ""),
                         DB.NewDBParameter("@user", user.UserId), DB.NewDBParameter("@kbid", kbid)) == 0)
                return Reply(Tr.Do("Article not found"), null);
            Controllers.CacheController.SetCacheItem(CacheItem.KBCategories, null);   // article counts; reloaded at once, as pages lock the cached item
            Controllers.Helpdesk.KBCategoryController.GetCachedKbCategories();
            return Reply(null, "[[" + catid + "," + kbid + "]]");
        }

        private static string Reply(string error, string addedRows) =>
            "{\"Error\":" + (error != null ? "true" : "false") + ",\"Emsg\":\"" + HttpUtility.JavaScriptStringEncode(error ?? "") + "\"" +
            (addedRows != null ? ",\"AddedRows\":" + addedRows : "") + "}";
    }
}
