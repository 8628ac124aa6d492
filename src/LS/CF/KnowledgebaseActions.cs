// The knowledge base options' action page (Knowledgebase/KnowledgebaseOptions/KnowledgebaseActions.aspx): its dialogs post
// here. action=addkbcategory (title, color) adds a category, action=addkbarticle (id = category, title, kbtext) adds an
// article, action=editkbarticle (id = article, title, kbtext) changes one. The answer is the dialog reply
// {"Error","Emsg"} (+ "AddedRows": [[category or article id]] after an add). The category cache is renewed after each change.
using System;
using System.Web;
using LS.Controllers;
using LS.Enums;

namespace LS.CF
{
    public static class KnowledgebaseActions
    {
        public static void Load(object sender, EventArgs e)
        {
            var context = HttpContext.Current;
            var request = context.Request;
            if (request.HttpMethod != "POST") return;
            string error = null;
            object added = null;
            var title = (request.Form["title"] ?? "").Trim();
            var text = request.Form["kbtext"] ?? "";
            switch (request["action"])
            {
                case "addkbcategory":
                    if (title == "") { error = Tr.Do("Please enter a title"); break; }
                    added = DB.ExecuteScalar("INSERT INTO htblknowledgebasecategories (name, color, useraccess) VALUES (@name, @color, 0); SELECT LAST_INSERT_ID();",
                        DB.NewDBParameter("@name", title), DB.NewDBParameter("@color", Utility.OutputEncoder.SafeCssColor(request.Form["color"])));
                    break;
                case "addkbarticle":
                    if (title == "") { error = Tr.Do("Please enter a title"); break; }
                    if (!int.TryParse(request["id"] ?? request.Form["catid"], out var catid) || !Controllers.Helpdesk.KBCategoryController.GetCachedKbCategories().ContainsKey(catid))
                    { error = Tr.Do("Category not found"); break; }
                    added = DB.ExecuteScalar("INSERT INTO htblknowledgebase (kbcatid, title, message, added, createdby) VALUES (@catid, @title, @message, NOW(), @user); SELECT LAST_INSERT_ID();",
                        DB.NewDBParameter("@catid", catid), DB.NewDBParameter("@title", title), DB.NewDBParameter("@message", text), DB.NewDBParameter("@user", User.Current().UserId));
                    break;
                case "editkbarticle":
                    if (title == "") { error = Tr.Do("Please enter a title"); break; }
                    if (!int.TryParse(request["id"], out var kbid) ||
                        DB.ExecuteNonQuery("UPDATE htblknowledgebase SET title = @title, message = @message, altered = NOW(), alteredby = @user WHERE kbid = @kbid",
                            DB.NewDBParameter("@title", title), DB.NewDBParameter("@message", text), DB.NewDBParameter("@user", User.Current().UserId), DB.NewDBParameter("@kbid", kbid)) == 0)
                        error = Tr.Do("Article not found");
                    break;
                default:
                    return;
            }
            if (error == null) { CacheController.SetCacheItem(CacheItem.KBCategories, null); Controllers.Helpdesk.KBCategoryController.GetCachedKbCategories(); }   // reloaded: pages lock the cached item
            var response = context.Response;
            response.Clear();
            response.ContentType = "text/plain";
            response.Write("{\"Error\":" + (error != null ? "true" : "false") + ",\"Emsg\":\"" + HttpUtility.JavaScriptStringEncode(error ?? "") + "\"" +
                           (added != null ? ",\"AddedRows\":[[" + Convert.ToInt64(added) + "]]" : "") + "}");
            response.End();
        }
    }
}
