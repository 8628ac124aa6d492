using System;
using System.Web;
using LS.WS.Exclude;

namespace LS
{
    /// <summary>The anti-virus list's actions (Software/Antivirus/AntivirusActions.aspx): the add form's post (field "name")
    /// and the config table's delete link (action=deltsysantivirus, row value "Software"), on tsysantivirus.</summary>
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
            else if (request.HttpMethod == "POST" && request.Form["name"] != null)
            {
                var name = request.Form["name"].Trim();
                if (name.Length == 0) { ret.Error = true; ret.Emsg = Tr.Do("Anti-Virus software name is required"); }
                else if (Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tsysantivirus WHERE Software = @software", DB.NewDBParameter("@software", name))) > 0)
                { ret.Error = true; ret.Emsg = Tr.Do("This Anti-Virus software already exists"); }
                else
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
    }
}
