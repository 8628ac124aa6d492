// The user's settings panel (usersettings.aspx, loaded into the top bar's user menu). A GET fills the panel's
// fields; its script posts the serialized form back:
//   action=datelang   date format (number of User.AcceptedFormats), language, first day of the week, note sorting,
//                     ticket list order -> htblusers;
//   action=agentmails dark mode, "no mail as user" (htblusers) and, for agents, which mails they do not want and
//                     the shortcut switch (htblagents);
//   action=savetemplate the start page's layout template of tab tabID (template=n).
// Posts answer {"Error","Emsg"}.
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using LS.Controllers;
using LS.Enums;

namespace LS.WS
{
    public static class Usersettings
    {
        public static readonly string[] AgentMailOptions =
            { "emailoncreation", "emailonassigned", "emailonstatechange", "emailonteamchange", "emailonmyupdate", "emailonagentupdate", "emailonclientupdate" };

        public static void Load(object sender, EventArgs e, ref string dateformat, ref string webusername, ref Language language, ref DataTable agconf,
            ref Dictionary<int, int> templatetypes, ref DataTable hdSettings)
        {
            var context = HttpContext.Current;
            var user = User.Current();
            var action = context.Request["action"];
            if (!string.IsNullOrEmpty(action))
            {
                Save(context, user, action.ToLowerInvariant());
                context.Response.End();
                return;
            }
            dateformat = user.DateFormat;
            webusername = user.IsBuiltInAdmin ? Tr.Do("Built-in admin") : user.UserDomain + "\\" + user.UserName;
            language = user.Lang;
            LanguageController.GetCachedLanguages();
            hdSettings = DB.ExecuteDataset("SELECT shortcuts FROM htblsettings");
            agconf = DB.ExecuteDataset("SELECT " + string.Join(", ", AgentMailOptions) + ", shortcuts FROM htblagents WHERE userid = @userId", DB.NewDBParameter("@userId", user.UserId));
            templatetypes = new Dictionary<int, int>();
            if (user.IsAgent())
                foreach (DataRow r in DB.ExecuteDataset("SELECT templatetype, COUNT(*) FROM htblemailtemplates WHERE enabled = 1 GROUP BY templatetype").Rows)
                    templatetypes[Convert.ToInt32(r[0])] = Convert.ToInt32(r[1]);
        }

        private static void Save(HttpContext context, User user, string action)
        {
            var form = context.Request.Form;
            if (user.UserId == 0)
            {
                JsonReply.Write(context, true, Tr.Do("Not logged in"));
                return;
            }
            switch (action)
            {
                case "datelang":
                    if (!int.TryParse(form["dateformat"], out var formatNumber) || !User.AcceptedFormats.TryGetValue(formatNumber, out var format)
                        || !int.TryParse(form["language"], out var lang) || !LanguageController.GetCachedLanguages().TryGetValue(lang, out var model) || !model.Enabled)
                    {
                        JsonReply.Write(context, true, Tr.Do("Invalid date format or language"));
                        return;
                    }
                    int.TryParse(form["firstdayoftheweek"], out var firstDay);
                    if (firstDay < 0 || firstDay > 6) firstDay = user.Firstdayofweek;
                    user.SaveSettings(format, (Language)lang, firstDay, form["sortascending"] == null ? user.SortAscending : form["sortascending"] == "1",
                        string.IsNullOrEmpty(form["ticketssort"]) ? user.TicketsSort : form["ticketssort"]);
                    JsonReply.Write(context, false, "");
                    return;
                case "agentmails":
                    user.SaveOptions(form["darkmode"] != null, form["NoMailAsUser"] != null);
                    if (user.IsAgent())
                    {
                        var sets = new List<string>();
                        var parameters = new List<IDbDataParameter> { DB.NewDBParameter("@userId", user.UserId) };
                        foreach (var option in AgentMailOptions)
                        {
                            sets.Add(option + " = @" + option);
                            parameters.Add(DB.NewDBParameter("@" + option, form[option] != null));
                        }
                        sets.Add("shortcuts = @shortcuts");
                        parameters.Add(DB.NewDBParameter("@shortcuts", form["shortcuts"] != null));
                        DB.ExecuteNonQuery("UPDATE htblagents SET " + string.Join(", ", sets) + " WHERE userid = @userId", parameters.ToArray());
                    }
                    JsonReply.Write(context, false, "");
                    return;
                case "savetemplate":
                    if (!int.TryParse(context.Request["tabID"], out var tabId) || !int.TryParse(context.Request["template"], out var template) || template < 1)
                    {
                        JsonReply.Write(context, true, Tr.Do("Invalid template"));
                        return;
                    }
                    var changed = DB.ExecuteNonQuery("UPDATE tsysTabs SET TemplateID = @template WHERE tabid = @tabId AND (userid = @userId OR (GlobalTabs = 1 AND @global = 1))",
                        DB.NewDBParameter("@template", template), DB.NewDBParameter("@tabId", tabId), DB.NewDBParameter("@userId", user.UserId),
                        DB.NewDBParameter("@global", user.IsInRole(Permission.GlobalTabs) ? 1 : 0));
                    JsonReply.Write(context, changed == 0, changed == 0 ? Tr.Do("Tab not found") : "");
                    return;
                default:
                    JsonReply.Write(context, true, Tr.Do("Unknown action"));
                    return;
            }
        }
    }
}
