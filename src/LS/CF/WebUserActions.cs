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
    /// a file of customdata; TsysConfig.banner/showbanner, the banner the main master pages show).</summary>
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
                default:
                    return;
            }
            context.Response.Clear();
            context.Response.Write(answer);
            context.Response.End();
        }

        private static string LoginLayout(string name, string value)
        {
            if (!LayoutFields.TryGetValue(name, out var number)) return Error("This layout setting does not exist.");
            object stored = value;
            if (number)
            {
                if (!int.TryParse(value, out var n)) return Error("This setting takes a number.");
                stored = n;
            }
            DB.ExecuteNonQuery("UPDATE TsysCustomLayout SET " + name + " = @value", DB.NewDBParameter("@value", stored));
            var row = DB.ExecuteDataset("SELECT " + string.Join(", ", PreviewColumns) + " FROM TsysCustomLayout").Rows[0];
            return JsonConvert.SerializeObject(new { Error = false, AddedRows = new object[] { PreviewColumns.Select(c => row[c] is bool b ? (b ? "1" : "0") : Convert.ToString(row[c])).ToArray() } });
        }

        private static string Error(string message) => JsonConvert.SerializeObject(new { Error = true, Emsg = message });
    }
}
