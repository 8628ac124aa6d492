using System;
using System.Data;
using System.Web;
using LS.WS.Exclude;

namespace LS.WS
{
    /// <summary>The helpdesk API keys (tsysApiKeys) the API page (configuration/Api/HelpdeskApi.aspx) lists, and its key actions
    /// (configuration/Api/ApiActions.aspx), posted by its dialogs and config table: addapikey (description, apikey) adds a key and
    /// answers its row; editapikey (id; description, apikey) changes one; deleteapikey (keyid) deletes one. A key needs a name and a
    /// value, and no two keys share a value.</summary>
    public static class ApiKeys
    {
        public static void Load(ref DataTable apikeys) =>
            apikeys = DB.ExecuteDataset("SELECT keyid, description, `key` FROM tsysApiKeys ORDER BY description");

        public static void Load()
        {
            var context = HttpContext.Current;
            var request = context.Request;
            if (request.HttpMethod != "POST") return;   // GET: the markup draws the add/edit dialog
            User.Current().CheckRoleRedirect(Enums.Permission.ApiKeyAdministrator);
            var ret = new JsReturnObject();
            switch (request["action"])
            {
                case "addapikey":
                    if (Check(request, null, ret, out var description, out var key))
                    {
                        DB.ExecuteNonQuery("INSERT INTO tsysApiKeys (description, `key`) VALUES (@description, @key)", DB.NewDBParameter("@description", description), DB.NewDBParameter("@key", key));
                        var id = DB.ExecuteScalar("SELECT keyid FROM tsysApiKeys WHERE `key` = @key", DB.NewDBParameter("@key", key));
                        ret.AddedRows.Add(new object[] { HttpUtility.HtmlEncode(description), HttpUtility.HtmlEncode(key), id });
                    }
                    break;
                case "editapikey":
                    var keyId = int.Parse(request["id"]);
                    if (Check(request, keyId, ret, out description, out key))
                    {
                        DB.ExecuteNonQuery("UPDATE tsysApiKeys SET description = @description, `key` = @key WHERE keyid = @id",
                            DB.NewDBParameter("@description", description), DB.NewDBParameter("@key", key), DB.NewDBParameter("@id", keyId));
                        ret.AddedRows.Add(new object[] { HttpUtility.HtmlEncode(description), HttpUtility.HtmlEncode(key) });
                    }
                    break;
                case "deleteapikey":
                    DB.ExecuteNonQuery("DELETE FROM tsysApiKeys WHERE keyid = @id", DB.NewDBParameter("@id", int.Parse(request.Form["keyid"])));
                    break;
                default:
                    return;
            }
            context.Response.Clear();
            context.Response.Write(ret.GetJson());
            context.Response.End();
        }

        private static bool Check(HttpRequest request, int? keyId, JsReturnObject ret, out string description, out string key)
        {
            description = (request.Form["description"] ?? "").Trim();
            key = (request.Form["apikey"] ?? "").Trim();
            if (description.Length == 0 || key.Length == 0) ret.Emsg = Tr.Do("Please enter a key name and a key.");
            else if (Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tsysApiKeys WHERE `key` = @key AND keyid <> @id",
                         DB.NewDBParameter("@key", key), DB.NewDBParameter("@id", keyId ?? -1))) > 0) ret.Emsg = Tr.Do("This key is already in use.");
            ret.Error = ret.Emsg.Length > 0;
            return !ret.Error;
        }
    }
}
