// The start page's dashboard actions (WidgetHandler.ashx?MethodName=...): widgets placed on a tab
// (tsysTabControls: TabID, ControlID = tsysWidgets row, ColumnID, RowID), the tabs themselves (tsysTabs) and their order.
// A user changes his own tabs; shared (global) tabs only with the GlobalTabs permission.
using System;
using System.Data;
using System.Web;
using LS.Enums;

namespace LS.WS
{
    public static class WidgetHandler
    {
        /// <summary>Places widget ID on tab tabID in the column; answers "tabControlId|name|icon|canEdit|url",
        /// "nopermissions" or "error".</summary>
        public static void GetWidgets(HttpContext context)
        {
            var request = context.Request;
            if (!int.TryParse(request["ID"], out var widgetId) || !int.TryParse(request["tabID"], out var tabId) || !int.TryParse(request["column"], out var column))
            {
                context.Response.Write("error");
                return;
            }
            if (!MayChangeTab(tabId))
            {
                context.Response.Write("nopermissions");
                return;
            }
            var widget = DB.ExecuteDataset("SELECT Controlname, Icon, Url FROM tsysWidgets WHERE ControlID = @id", DB.NewDBParameter("@id", widgetId)).Rows;
            if (widget.Count == 0)
            {
                context.Response.Write("error");
                return;
            }
            var id = DB.ExecuteScalar("INSERT INTO tsysTabControls (TabID, ControlID, ColumnID, RowID) VALUES (@tabId, @widgetId, @column, " +
                                      "(SELECT COALESCE(MAX(c.RowID), 0) + 1 FROM tsysTabControls c WHERE c.TabID = @tabId AND c.ColumnID = @column)); SELECT @@IDENTITY",
                DB.NewDBParameter("@tabId", tabId), DB.NewDBParameter("@widgetId", widgetId), DB.NewDBParameter("@column", column));
            var w = widget[0];
            context.Response.Write(Convert.ToString(id) + "|" + w["Controlname"] + "|" + w["Icon"] + "|" +
                                   (User.Current().IsInRole(Permission.ManageDashboards) ? "true" : "false") + "|" + General.PathPrefix() + w["Url"]);
        }

        /// <summary>Moves placed widget ID to the row and column.</summary>
        public static void Sort(HttpContext context)
        {
            var request = context.Request;
            if (!int.TryParse(request["ID"], out var id) || !int.TryParse(request["row"], out var row) || !int.TryParse(request["column"], out var column)) return;
            if (!MayChangeTab(TabOf(id))) return;
            DB.ExecuteNonQuery("UPDATE tsysTabControls SET RowID = @row, ColumnID = @column WHERE ID = @id",
                DB.NewDBParameter("@row", row), DB.NewDBParameter("@column", column), DB.NewDBParameter("@id", id));
        }

        /// <summary>Takes placed widget ID off its tab.</summary>
        public static void DeleteWidgets(HttpContext context)
        {
            if (!int.TryParse(context.Request["ID"], out var id) || !MayChangeTab(TabOf(id))) return;
            DB.ExecuteNonQuery("DELETE FROM tsysTabControls WHERE ID = @id", DB.NewDBParameter("@id", id));
        }

        /// <summary>Adds a tab named Name for the user; answers its id.</summary>
        public static void AddTabs(HttpContext context)
        {
            var name = (context.Request["Name"] ?? "").Trim();
            if (name.Length == 0 || name.Length > TabActions.MaxTabNameLength)
            {
                context.Response.Write("error");
                return;
            }
            var id = DB.ExecuteScalar("INSERT INTO tsysTabs (TabName, userid, GlobalTabs) VALUES (@name, @userId, 0); SELECT @@IDENTITY",
                DB.NewDBParameter("@name", name), DB.NewDBParameter("@userId", User.Current().UserId));
            context.Response.Write(Convert.ToString(id));
        }

        /// <summary>Sets the layout template of tab tabID.</summary>
        public static void SaveTemplate(HttpContext context)
        {
            if (!int.TryParse(context.Request["tabID"], out var tabId) || !int.TryParse(context.Request["template"], out var template) || !MayChangeTab(tabId)) return;
            DB.ExecuteNonQuery("UPDATE tsysTabs SET TemplateID = @template WHERE tabid = @tabId", DB.NewDBParameter("@template", template), DB.NewDBParameter("@tabId", tabId));
        }

        /// <summary>Deletes tab ID with its widgets; answers the id of a tab left to show, or "0" when it is the user's last tab
        /// (which stays).</summary>
        public static void DeleteTabs(HttpContext context)
        {
            var user = User.Current();
            if (!int.TryParse(context.Request["ID"], out var tabId) || !MayChangeTab(tabId))
            {
                context.Response.Write("0");
                return;
            }
            var other = DB.ExecuteScalar("SELECT TOP 1 tabid FROM tsysTabs WHERE (userid = @userId OR GlobalTabs = 1) AND tabid <> @tabId ORDER BY TabOrder, tabid",
                DB.NewDBParameter("@userId", user.UserId), DB.NewDBParameter("@tabId", tabId));
            if (other == null || other is DBNull)
            {
                context.Response.Write("0");
                return;
            }
            DB.ExecuteNonQuery("DELETE FROM tsysTabControls WHERE TabID = @tabId", DB.NewDBParameter("@tabId", tabId));
            DB.ExecuteNonQuery("DELETE FROM tsysTabs WHERE tabid = @tabId", DB.NewDBParameter("@tabId", tabId));
            context.Response.Write(Convert.ToString(other));
        }

        /// <summary>Saves the order of the tabs the user sees (order = tab ids, comma separated); answers {"Error","Emsg"}.</summary>
        public static void ChangeTabOrder(HttpContext context)
        {
            var ids = (context.Request["order"] ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < ids.Length; i++)
            {
                if (!int.TryParse(ids[i], out var tabId) || !Visible(tabId))
                {
                    JsonReply.Write(context, true, Tr.Do("Tab not found"));
                    return;
                }
            }
            for (int i = 0; i < ids.Length; i++)
                DB.ExecuteNonQuery("UPDATE tsysTabs SET TabOrder = @order WHERE tabid = @tabId", DB.NewDBParameter("@order", i + 1), DB.NewDBParameter("@tabId", int.Parse(ids[i])));
            JsonReply.Write(context, false, "");
        }

        private static int TabOf(int tabControlId) =>
            Convert.ToInt32(DB.ExecuteScalar("SELECT TabID FROM tsysTabControls WHERE ID = @id", DB.NewDBParameter("@id", tabControlId)) ?? 0);

        private static bool Visible(int tabId) =>
            DB.ExecuteDataset("SELECT tabid FROM tsysTabs WHERE tabid = @tabId AND (userid = @userId OR GlobalTabs = 1)",
                DB.NewDBParameter("@tabId", tabId), DB.NewDBParameter("@userId", User.Current().UserId)).Rows.Count > 0;

        // the user's own tab, or a shared tab when he has the GlobalTabs permission
        private static bool MayChangeTab(int tabId)
        {
            var user = User.Current();
            DataRowCollection rows = DB.ExecuteDataset("SELECT userid, GlobalTabs FROM tsysTabs WHERE tabid = @tabId", DB.NewDBParameter("@tabId", tabId)).Rows;
            if (rows.Count == 0) return false;
            return Convert.ToBoolean(rows[0]["GlobalTabs"]) ? user.IsInRole(Permission.GlobalTabs) : !(rows[0]["userid"] is DBNull) && Convert.ToInt32(rows[0]["userid"]) == user.UserId;
        }
    }
}
