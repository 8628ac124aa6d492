// The add-tab and edit-tab dialogs of the start page (AddTabs.aspx, EditTab.aspx). A GET fills the dialog; the
// dialog's post saves the tab (tsysTabs) and answers {"Error","Emsg"} with the tab's id as Emsg. Shared (global)
// tabs can be made and changed only by users with the GlobalTabs permission.
using System;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using LS.Enums;

namespace LS.WS
{
    public static class TabActions
    {
        public const int MaxTabNameLength = 255;

        public static void LoadAdd(HtmlInputText txtTabs, CheckBox isGlobal, Panel globalConfig)
        {
            var context = HttpContext.Current;
            var user = User.Current();
            globalConfig.Visible = user.IsInRole(Permission.GlobalTabs);
            if (context.Request.HttpMethod != "POST") return;

            if (!ValidName(context, out var name)) return;
            bool global = globalConfig.Visible && context.Request.Form[isGlobal.UniqueID] != null;
            var id = DB.ExecuteScalar("INSERT INTO tsysTabs (TabName, userid, GlobalTabs, TabOrder) VALUES (@name, @userId, @global, " +
                                      "(SELECT COALESCE(MAX(t.TabOrder), 0) + 1 FROM tsysTabs t WHERE t.userid = @userId OR t.GlobalTabs = 1)); SELECT @@IDENTITY",
                DB.NewDBParameter("@name", name), DB.NewDBParameter("@userId", global ? (object)DBNull.Value : user.UserId), DB.NewDBParameter("@global", global));
            JsonReply.Write(context, false, Convert.ToString(id));
            context.Response.End();
        }

        public static void LoadEdit(HiddenField txtTabID, CheckBox isGlobal, HtmlInputText txtTabs, Panel globalConfig, ref int tabid)
        {
            var context = HttpContext.Current;
            var user = User.Current();
            int.TryParse(context.Request["tabID"] ?? context.Request.Form[txtTabID.UniqueID], out tabid);
            var rows = DB.ExecuteDataset("SELECT TabName, GlobalTabs, userid FROM tsysTabs WHERE tabid = @tabId", DB.NewDBParameter("@tabId", tabid)).Rows;
            bool mayEditGlobal = user.IsInRole(Permission.GlobalTabs);
            bool found = rows.Count > 0;
            bool tabGlobal = found && Convert.ToBoolean(rows[0]["GlobalTabs"]);
            bool mine = found && (tabGlobal ? mayEditGlobal : Convert.ToInt32(rows[0]["userid"] is DBNull ? 0 : rows[0]["userid"]) == user.UserId);
            globalConfig.Visible = mayEditGlobal;

            if (context.Request.HttpMethod != "POST")
            {
                if (!mine) return;
                txtTabID.Value = tabid.ToString();
                txtTabs.Value = Convert.ToString(rows[0]["TabName"]);
                isGlobal.Checked = tabGlobal;
                return;
            }

            if (!mine)
            {
                JsonReply.Write(context, true, Tr.Do("Tab not found"));
                context.Response.End();
                return;
            }
            if (!ValidName(context, out var name)) return;
            bool global = mayEditGlobal ? context.Request.Form[isGlobal.UniqueID] != null : tabGlobal;
            DB.ExecuteNonQuery("UPDATE tsysTabs SET TabName = @name, GlobalTabs = @global, userid = @userId WHERE tabid = @tabId",
                DB.NewDBParameter("@name", name), DB.NewDBParameter("@global", global),
                DB.NewDBParameter("@userId", global ? (object)DBNull.Value : user.UserId), DB.NewDBParameter("@tabId", tabid));
            JsonReply.Write(context, false, tabid.ToString());
            context.Response.End();
        }

        // A signed-in user and the posted tab name: filled in and at most 255 characters; otherwise the reply is the error.
        private static bool ValidName(HttpContext context, out string name)
        {
            name = (context.Request.Form["txtTabs"] ?? "").Trim();
            string error = User.Current().UserId == 0 ? Tr.Do("Not logged in") : name.Length == 0 ? Tr.Do("Tab name not filled in") : name.Length > MaxTabNameLength ? Tr.Do("Tab name too long") : null;
            if (error == null) return true;
            JsonReply.Write(context, true, error);
            context.Response.End();
            return false;
        }
    }
}
