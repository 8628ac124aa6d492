using System;
using System.Web;
using LS.WS.Exclude;

namespace LS
{
    /// <summary>The anti-virus list's actions (Software/Antivirus/AntivirusActions.aspx): the add form's post (field "name")
    /// and the config table's delete link (action=deltsysantivirus, row value "Software") and name edit (edittsysantivirus: value, originalvalue),
    /// on tsysantivirus.</summary>
    public static class AntivirusActions
    {
        public static void Load(object sender, EventArgs e)
        {
            var request = HttpContext.Current.Request;
            var ret = new JsReturnObject();
            if (request["action"] == "deltsysantivirus")
            {
                DB.ExecuteNonQuery("DELETE FROM tsysantivirus WHERE Software = @software", DB.NewDBParameter("@software", request.Form["Software"] ?? request.Form["row_id"]));
            }
            else if (request["action"] == "edittsysantivirus")   // the table's name cell edited: value, the name it had in originalvalue
            {
                var name = (request.Form["value"] ?? "").Trim();
                if (!NameRefused(name, ret))
                {
                    DB.ExecuteNonQuery("UPDATE tsysantivirus SET Software = @software WHERE Software = @old", DB.NewDBParameter("@software", name),
                        DB.NewDBParameter("@old", HttpUtility.HtmlDecode(request.Form["originalvalue"] ?? "")));
                    HttpContext.Current.Response.Clear();
                    HttpContext.Current.Response.Write(HttpUtility.HtmlEncode(name));
                    HttpContext.Current.Response.End();
                    return;
                }
            }
            else if (request.HttpMethod == "POST" && request.Form["name"] != null)
            {
                var name = request.Form["name"].Trim();
                if (!NameRefused(name, ret))
                {
                    DB.ExecuteNonQuery("INSERT INTO tsysantivirus (Software) VALUES (@software)", DB.NewDBParameter("@software", name));
                    ret.AddedRows.Add(new object[] { HttpUtility.HtmlEncode(name) });
                }
            }
            else return;
            var response = HttpContext.Current.Response;
            response.Clear();
            response.Write(ret.GetJson());
            response.End();
        }

        /// <summary>An empty name, or one already listed, is refused (the add form and the name cell's edit).</summary>
        private static bool NameRefused(string name, JsReturnObject ret)
        {
            if (name.Length == 0) { ret.Error = true; ret.Emsg = Tr.Do("Anti-Virus software name is required"); }
            else if (Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tsysantivirus WHERE Software = @software", DB.NewDBParameter("@software", name))) > 0)
            { ret.Error = true; ret.Emsg = Tr.Do("This Anti-Virus software already exists"); }
            return ret.Error;
        }
    }
}
