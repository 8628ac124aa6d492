using System;
using System.Data;
using System.Web;
using LS.WS.Exclude;

namespace LS.CF
{
    /// <summary>The helpdesk news page's actions (configuration/MainPage/MainPageActions.aspx): a GET of action=editnews&amp;id= loads the
    /// news item its form shows (action=addnews draws the form empty); the posts addnews and editnews&amp;id= save an item (type 1 error,
    /// 2 warning, 4 information, 5 no icon; description the title users see; text; enabled), deletenews&amp;id= deletes one, and
    /// sortnews&amp;id=&amp;direction=up|down swaps it with its neighbour in the page's order (htblnews.sort). Each post answers a JsReturnObject.</summary>
    public static class MainPageActions
    {
        private static readonly int[] Types = { 1, 2, 4, 5 };

        public static void Load(object sender, EventArgs e, ref DataTable data)
        {
            var context = HttpContext.Current;
            var request = context.Request;
            var action = (request["action"] ?? "").ToLowerInvariant();
            int.TryParse(request["id"], out var id);
            data = DB.ExecuteDataset("SELECT newsid, type, description, IFNULL(text, '') AS text, enabled FROM htblnews WHERE newsid = @id", DB.NewDBParameter("@id", id));
            if (request.HttpMethod != "POST") return;
            var ret = new JsReturnObject();
            var form = request.Form;
            switch (action)
            {
                case "addnews":
                case "editnews":
                    var title = (form["description"] ?? "").Trim();
                    int.TryParse(form["type"], out var type);
                    if (title.Length == 0) { ret.Error = true; ret.Emsg = Tr.Do("Please enter a description"); break; }
                    if (Array.IndexOf(Types, type) < 0) { ret.Error = true; ret.Emsg = Tr.Do("Choose a type"); break; }
                    if (action == "editnews" && data.Rows.Count == 0) { ret.Error = true; ret.Emsg = Tr.Do("The news item does not exist"); break; }
                    var enabled = form["enabled"] == "on" || form["enabled"] == "true";
                    if (action == "addnews")
                        DB.ExecuteNonQuery("INSERT INTO htblnews (title, type, text, enabled, sort) SELECT @title, @type, @text, @enabled, IFNULL(MAX(sort), 0) + 1 FROM htblnews",
                            DB.NewDBParameter("@title", title), DB.NewDBParameter("@type", type), DB.NewDBParameter("@text", form["text"] ?? ""), DB.NewDBParameter("@enabled", enabled));
                    else
                        DB.ExecuteNonQuery("UPDATE htblnews SET title = @title, type = @type, text = @text, enabled = @enabled WHERE newsid = @id",
                            DB.NewDBParameter("@title", title), DB.NewDBParameter("@type", type), DB.NewDBParameter("@text", form["text"] ?? ""),
                            DB.NewDBParameter("@enabled", enabled), DB.NewDBParameter("@id", id));
                    break;
                case "deletenews":
                    DB.ExecuteNonQuery("DELETE FROM htblnews WHERE newsid = @id", DB.NewDBParameter("@id", id));
                    break;
                case "sortnews":
                    if (data.Rows.Count == 0) { ret.Error = true; ret.Emsg = Tr.Do("The news item does not exist"); break; }
                    var up = request["direction"] == "up";
                    var sort = Convert.ToInt32(DB.ExecuteScalar("SELECT sort FROM htblnews WHERE newsid = @id", DB.NewDBParameter("@id", id)));
                    var other = DB.ExecuteDataset("SELECT newsid, sort FROM htblnews WHERE " + (up ? "sort < @sort ORDER BY sort DESC" : "sort > @sort ORDER BY sort") + " LIMIT 1",
                        DB.NewDBParameter("@sort", sort));
                    if (other.Rows.Count == 0) break;   // already first or last
                    DB.ExecuteNonQuery("UPDATE htblnews SET sort = @sort WHERE newsid = @id", DB.NewDBParameter("@sort", other.Rows[0]["sort"]), DB.NewDBParameter("@id", id));
                    DB.ExecuteNonQuery("UPDATE htblnews SET sort = @sort WHERE newsid = @id", DB.NewDBParameter("@sort", sort), DB.NewDBParameter("@id", other.Rows[0]["newsid"]));
                    break;
                default:
                    return;
            }
            context.Response.Clear();
            context.Response.ContentType = "text/plain"; // the page's script parses it (JSON.parse)
            context.Response.Write(ret.GetJson());
            context.Response.End();
        }
    }
}
