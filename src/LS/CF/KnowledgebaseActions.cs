// The knowledge base options' action page (Knowledgebase/KnowledgebaseOptions/KnowledgebaseActions.aspx): its dialogs post
// here. action=addkbcategory (title, color) adds a category, action=addkbarticle (id = category, title, kbtext, files kbfiles)
// adds an article, action=editkbarticle (id = article, name, category, kbtext, files kbfiles, filestodelete) changes one.
// The options page's script posts changekbcolor (id, color), catsort and artsort (ids: the ids in the order shown) and
// kbteampermissions (id = category, teams: JSON team id → "11" access and add/edit, "10" access, "00" none); its config tables
// post editcategories (the edited name as "value", categoryid), CHKeditcategories (useraccess 1/0, categoryid), delCat
// (categoryid: the category with its articles) and delkbarticle (kbid). The answer is the dialog reply {"Error","Emsg"}
// (+ "AddedRows": the new table row after an add, the changed name). The category cache is renewed after each change.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using LS.Controllers;
using LS.Controllers.Helpdesk;
using LS.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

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
            object[] row = null;
            var form = request.Form;
            var title = (form["title"] ?? "").Trim();
            var text = form["kbtext"] ?? "";
            var user = User.Current();
            switch (request["action"])
            {
                case "addkbcategory":
                    if (title == "") { error = Tr.Do("Please enter a title"); break; }
                    var color = Utility.OutputEncoder.SafeCssColor(form["color"]);
                    var catId = Convert.ToInt64(DB.ExecuteScalar("INSERT INTO htblknowledgebasecategories (name, color, useraccess, sortorder) " +
                                                                 "SELECT @name, @color, 0, IFNULL(MAX(sortorder), 0) + 1 FROM htblknowledgebasecategories; SELECT LAST_INSERT_ID();",
                        DB.NewDBParameter("@name", title), DB.NewDBParameter("@color", color)));
                    var prefix = General.PathPrefix();
                    row = new object[]
                    {
                        HttpUtility.HtmlEncode(title), catId,
                        "<input style=\"width: 20px; background-color: " + HttpUtility.HtmlEncode(color) + "; color: " + HttpUtility.HtmlEncode(color) + ";\" type=\"text\" data-id=\"" + catId + "\" class=\"kbcolor\"/>",
                        "<input type=\"checkbox\" title=\"useraccess\" name=\"useraccess\" />",
                        "<a href=\"#\" class=\"down\" style=\"float: left;\"><img src=\"" + prefix + "img/ContextMenu/arrow_down.png\" width=\"16\" height=\"16\"/></a>" +
                        "<a href=\"#\" class=\"up\" style=\"float: left;\"><img src=\"" + prefix + "img/ContextMenu/arrow_up.png\" width=\"16\" height=\"16\"/></a>",
                        "<a href=\"#\" class=\"alteritemlanguages\" data-type=\"kbcategory\" data-id=\"" + catId + "\"><img alt=\"lang\" src=\"" + prefix + "images/translate.png\" width=\"16\" height=\"16\"/></a>",
                    };
                    break;
                case "addkbarticle":
                    if (title == "") { error = Tr.Do("Please enter a title"); break; }
                    if (!int.TryParse(request["id"] ?? form["catid"], out var catid) || !KBCategoryController.GetCachedKbCategories().ContainsKey(catid))
                    { error = Tr.Do("Category not found"); break; }
                    var kbId = Convert.ToInt64(DB.ExecuteScalar("INSERT INTO htblknowledgebase (kbcatid, title, message, added, createdby, sortorder) " +
                                                                "SELECT @catid, @title, @message, NOW(), @user, IFNULL(MAX(sortorder), 0) + 1 FROM htblknowledgebase WHERE kbcatid = @catid; SELECT LAST_INSERT_ID();",
                        DB.NewDBParameter("@catid", catid), DB.NewDBParameter("@title", title), DB.NewDBParameter("@message", text), DB.NewDBParameter("@user", user.UserId)));
                    KBArticleController.SaveFiles(kbId, request);
                    var article = KBArticleController.GetCachedArticle((int)kbId);
                    // the articles table's cells after its icon: the script draws the arrows, edit and translate links from the id
                    row = new object[] { HttpUtility.HtmlEncode(title), kbId, HttpUtility.HtmlEncode(ClientController.GetCachedClient(article.CreatedBy)?.Name ?? "Unknown"),
                        article.Added.ToString(user.DateTimeFormat), "", "", "", "", "" };
                    break;
                case "editkbarticle":
                    var name = (form["name"] ?? "").Trim();
                    if (name == "") { error = Tr.Do("Please enter a title"); break; }
                    if (!int.TryParse(form["category"], out var category) || !KBCategoryController.GetCachedKbCategories().ContainsKey(category))
                    { error = Tr.Do("Category not found"); break; }
                    if (!int.TryParse(request["id"], out var kbid) ||
                        DB.ExecuteNonQuery("UPDATE htblknowledgebase SET kbcatid = @catid, title = @title, message = @message, altered = NOW(), alteredby = @user WHERE kbid = @kbid",
                            DB.NewDBParameter("@catid", category), DB.NewDBParameter("@title", name), DB.NewDBParameter("@message", text), DB.NewDBParameter("@user", user.UserId), DB.NewDBParameter("@kbid", kbid)) == 0)
                    { error = Tr.Do("Article not found"); break; }
                    KBArticleController.DeleteFiles(kbid, form["filestodelete"]);
                    KBArticleController.SaveFiles(kbid, request);
                    var edited = KBArticleController.GetCachedArticle(kbid);
                    row = new object[] { HttpUtility.HtmlEncode(name), category, HttpUtility.HtmlEncode(ClientController.GetCachedClient(edited.AlteredBy)?.Name ?? "Unknown"), edited.Altered.ToString(user.DateTimeFormat) };
                    break;
                case "changekbcolor":
                    if (DB.ExecuteNonQuery("UPDATE htblknowledgebasecategories SET color = @color WHERE kbcatid = @id",
                            DB.NewDBParameter("@color", Utility.OutputEncoder.SafeCssColor(form["color"])), DB.NewDBParameter("@id", Id(request["id"]))) == 0)
                        error = Tr.Do("Category not found");
                    break;
                case "catsort":
                case "artsort":
                    var table = request["action"] == "catsort" ? "htblknowledgebasecategories SET sortorder = @order WHERE kbcatid = @id" : "htblknowledgebase SET sortorder = @order WHERE kbid = @id";
                    var ids = (form["ids"] ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    if (ids.Any(id => !int.TryParse(id.Trim(), out _))) { error = Tr.Do("Unknown item in the order"); break; }
                    for (var i = 0; i < ids.Length; i++)
                        DB.ExecuteNonQuery("UPDATE " + table, DB.NewDBParameter("@order", i + 1), DB.NewDBParameter("@id", int.Parse(ids[i].Trim())));
                    break;
                case "kbteampermissions":
                    if (!KBCategoryController.GetCachedKbCategories().ContainsKey(Id(request["id"]))) { error = Tr.Do("Category not found"); break; }
                    Dictionary<string, string> teams;
                    try { teams = JsonConvert.DeserializeObject<Dictionary<string, string>>(form["teams"] ?? "") ?? new Dictionary<string, string>(); }
                    catch (JsonException) { error = Tr.Do("No team permissions were sent"); break; }
                    DB.ExecuteNonQuery("DELETE FROM htblknowledgebaseteams WHERE kbcatid = @id", DB.NewDBParameter("@id", Id(request["id"])));
                    foreach (var team in teams.Where(t => (t.Value ?? "").StartsWith("1") && int.TryParse(t.Key, out _)))
                        DB.ExecuteNonQuery("INSERT INTO htblknowledgebaseteams (kbcatid, teamid, editaccess) SELECT @id, teamid, @edit FROM htblteams WHERE teamid = @team",
                            DB.NewDBParameter("@id", Id(request["id"])), DB.NewDBParameter("@team", int.Parse(team.Key)), DB.NewDBParameter("@edit", team.Value == "11"));
                    break;
                case "editcategories":
                    var newName = (form["value"] ?? "").Trim();
                    if (newName == "") { error = Tr.Do("Please enter a title"); break; }
                    if (DB.ExecuteNonQuery("UPDATE htblknowledgebasecategories SET name = @name WHERE kbcatid = @id", DB.NewDBParameter("@name", newName), DB.NewDBParameter("@id", Id(form["categoryid"]))) == 0)
                    { error = Tr.Do("Category not found"); break; }
                    row = new object[] { HttpUtility.HtmlEncode(newName) };
                    break;
                case "CHKeditcategories":
                    if (DB.ExecuteNonQuery("UPDATE htblknowledgebasecategories SET useraccess = @on WHERE kbcatid = @id", DB.NewDBParameter("@on", form["useraccess"] == "1"), DB.NewDBParameter("@id", Id(form["categoryid"]))) == 0)
                        error = Tr.Do("Category not found");
                    break;
                case "delCat":
                    var delCat = Id(form["categoryid"]);
                    foreach (var kb in KBArticleController.GetClonedCachedArticles().Values.Where(a => a.Category.KBCatergoryID == delCat)) KBArticleController.Delete(kb.KBArticleID);
                    DB.ExecuteNonQuery("DELETE FROM htblknowledgebaseteams WHERE kbcatid = @id", DB.NewDBParameter("@id", delCat));
                    if (DB.ExecuteNonQuery("DELETE FROM htblknowledgebasecategories WHERE kbcatid = @id", DB.NewDBParameter("@id", delCat)) == 0) error = Tr.Do("Category not found");
                    break;
                case "delkbarticle":
                    if (!KBArticleController.Delete(Id(form["kbid"]))) error = Tr.Do("Article not found");
                    break;
                default:
                    return;
            }
            if (error == null) { CacheController.SetCacheItem(CacheItem.KBCategories, null); KBCategoryController.GetCachedKbCategories(); }   // reloaded: pages lock the cached item
            var response = context.Response;
            response.Clear();
            response.ContentType = "text/plain";
            response.Write(row == null
                ? JsonConvert.SerializeObject(new { Error = error != null, Emsg = error ?? "" })
                : JsonConvert.SerializeObject(new { Error = false, Emsg = "", AddedRows = new[] { row } }));
            response.End();
        }

        private static int Id(string value) => int.TryParse(value, out var id) ? id : 0;
    }
}
