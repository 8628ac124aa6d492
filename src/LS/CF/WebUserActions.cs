using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using Newtonsoft.Json;

namespace LS.CF
{
    /// <summary>The web users page's posts (configuration/WebUsers/WebUserActions.aspx; its dialogs are the page's own): loginlayout (name:
    /// a TsysCustomLayout column, the login page's layout, value; answers the layout row the page's preview draws), toggleHttps (value
    /// "true"/"false": TsysConfig.ForceHttps, the redirect to the https binding global.asax makes once the site restarts, as the page says) and setbanner (showbanner "1"/"0", banner:
    /// a file of customdata; TsysConfig.banner/showbanner, the banner the main master pages show). The website access groups
    /// (tsysWebsiteAdGroups.WebsiteAccess, the list configuration/WebsiteAccessGroups.aspx draws): clearwebsiteaccess (groups: GroupIds
    /// "1,2"; none posted clears all, access to everyone), changewebsiteaccess (selectedAccesGroups: the GroupIds the dialog's list
    /// ticked get access) and addcustomgroup (customgroup: a name added, or kept, with access, as the service's upgrade adds
    /// tsysconfig.WebsiteAccess's names: not found during the last lookup, no UAC issues).</summary>
    public static class WebUserActions
    {
        /// <summary>The layout columns the page edits (the element ids it posts as name), and whether each is a number.</summary>
        private static readonly Dictionary<string, bool> LayoutFields = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase)
        {
            ["showloginheader"] = true, ["loginheaderheight"] = true, ["loginheadercolor"] = false, ["loginheaderimg"] = false, ["loginlogo"] = false,
            ["showloginmessage"] = true, ["loginmessage"] = false, ["loginmessagecolor"] = false, ["loginmessageposition"] = true, ["showloginfooter"] = true,
            ["loginfooterheight"] = true, ["loginfootercolor"] = false, ["loginfooterimg"] = false, ["loginfootertext"] = false, ["loginfootertextcolor"] = false,
        };

        /// <summary>The preview's row, in the order showCustomLayout reads it.</summary>
        private static readonly string[] PreviewColumns =
        {
            "loginlogo", "loginheaderheight", "loginheaderimg", "loginheadercolor", "loginfootertext", "loginfootertextcolor", "loginfooterheight",
            "loginfooterimg", "loginfootercolor", "loginmessage", "loginmessagecolor", "showloginmessage", "showloginheader", "showloginfooter",
        };

        public static void Load(object sender, EventArgs e)
        {
            var context = HttpContext.Current;
            var request = context.Request;
            if (request.HttpMethod != "POST") return;
            string answer;
            switch (request.QueryString["action"])
            {
                case "loginlayout":
                    answer = LoginLayout(request.Form["name"] ?? "", request.Form["value"] ?? "");
                    break;
                case "toggleHttps":
                    var https = request["value"] == "true";
                    DB.ExecuteNonQuery("UPDATE TsysConfig SET ForceHttps = @value", DB.NewDBParameter("@value", https));
                    answer = JsonConvert.SerializeObject(new { Error = false });
                    break;
                case "setbanner":
                    var show = request.Form["showbanner"] == "1";
                    var banner = request.Form["banner"] ?? "";
                    DB.ExecuteNonQuery("UPDATE TsysConfig SET banner = @banner, showbanner = @show", DB.NewDBParameter("@banner", banner), DB.NewDBParameter("@show", show));
                    context.Application["banner"] = show ? banner : "";
                    answer = JsonConvert.SerializeObject(new { Error = false });
                    break;
                case "clearwebsiteaccess":
                    if (request.Form["groups"] != null) { answer = SetWebsiteAccess(request.Form["groups"], false); break; }
                    DB.ExecuteNonQuery("UPDATE tsysWebsiteAdGroups SET WebsiteAccess = 0, LastChanged = NOW() WHERE WebsiteAccess = 1");
                    answer = JsonConvert.SerializeObject(new { Error = false });
                    break;
                case "changewebsiteaccess":
                    answer = SetWebsiteAccess(request.Form["selectedAccesGroups"] ?? "", true);
                    break;
                case "addcustomgroup":
                    var name = (request.Form["customgroup"] ?? "").Trim();
                    if (name.Length == 0) { answer = Error(Tr.Do("Please enter a user or group name")); break; }
                    DB.ExecuteNonQuery("INSERT INTO tsysWebsiteAdGroups (GroupName, WebsiteAccess, FoundDuringLastScan, UacIssues, LastChanged) VALUES (@name, 1, 0, 0, NOW()) " +
                                       "ON DUPLICATE KEY UPDATE WebsiteAccess = 1, LastChanged = NOW()", DB.NewDBParameter("@name", name));
                    answer = JsonConvert.SerializeObject(new { Error = false });
                    break;
                default:
                    return;
            }
            context.Response.Clear();
            context.Response.Write(answer);
            context.Response.End();
        }

        private static string LoginLayout(string name, string value)
        {
            if (!LayoutFields.TryGetValue(name, out var number)) return Error(Tr.Do("This layout setting does not exist."));
            object stored = value;
            if (number)
            {
                if (!int.TryParse(value, out var n)) return Error(Tr.Do("This setting takes a number."));
                stored = n;
            }
            DB.ExecuteNonQuery("UPDATE TsysCustomLayout SET " + name + " = @value", DB.NewDBParameter("@value", stored));
            var row = DB.ExecuteDataset("SELECT " + string.Join(", ", PreviewColumns) + " FROM TsysCustomLayout").Rows[0];
            return JsonConvert.SerializeObject(new { Error = false, AddedRows = new object[] { PreviewColumns.Select(c => row[c] is bool b ? (b ? "1" : "0") : Convert.ToString(row[c])).ToArray() } });
        }

        /// <summary>Gives or takes website access of the groups whose GroupIds the list posts ("1,2").</summary>
        private static string SetWebsiteAccess(string groups, bool access)
        {
            var ids = groups.Split(',').Select(g => int.TryParse(g.Trim(), out var id) ? id : 0).Where(id => id > 0).ToList();
            if (ids.Count == 0) return Error(Tr.Do("No groups selected."));
            var parameters = ids.Select((id, i) => DB.NewDBParameter("@g" + i, id)).ToList();
            parameters.Add(DB.NewDBParameter("@access", access));
            DB.ExecuteNonQuery("UPDATE tsysWebsiteAdGroups SET WebsiteAccess = @access, LastChanged = NOW() WHERE GroupId IN (" +
                               string.Join(", ", ids.Select((id, i) => "@g" + i)) + ")", parameters.ToArray());
            return JsonConvert.SerializeObject(new { Error = false });
        }

        private static string Error(string message) => JsonConvert.SerializeObject(new { Error = true, Emsg = message });
    }
}
