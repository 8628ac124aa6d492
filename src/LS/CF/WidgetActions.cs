// Actions of the widget configuration (configuration/Widgets/WidgetActions.aspx): the add-widget dialog lists the icons
// of ~/WidgetsCustom/images; its post adds a custom widget (a page in ~/WidgetsCustom) to tsysWidgets, and the
// configuration table's posts rename one, change its icon, its "can edit" flag and its categories, or delete it.
// Only custom widgets (tsysWidgets.Custom = 1) change; the standard ones are fixed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using LS.Enums;
using LS.WS;

namespace LS.CF
{
    public static class WidgetActions
    {
        public const string CustomFolder = "WidgetsCustom/";

        public static void Load(ref List<string> icons)
        {
            var context = HttpContext.Current;
            icons = IconFiles(context);
            if (!string.Equals(context.Request.HttpMethod, "POST", StringComparison.OrdinalIgnoreCase)) return;
            var form = context.Request.Form;
            string action = context.Request["action"] ?? "";
            int.TryParse(form["rid"], out var id);
            switch (action)
            {
                case "addWidget":
                    Add(context, form["controlname"], form["pagename"], form["icon"], form["Canedit"] != null, Category(form["AssetManagement"] != null, form["Helpdesk"] != null), icons);
                    break;
                case "widgettable":
                    var name = (form["controlname"] ?? "").Trim();
                    if (name.Length == 0) { JsonReply.Write(context, true, Tr.Do("The widget name is required")); break; }
                    Update(context, id, "Controlname = @v", name);
                    break;
                case "SELECTwidgettable":
                    if (!icons.Contains(form["icon"] ?? "")) { JsonReply.Write(context, true, Tr.Do("Unknown icon")); break; }
                    Update(context, id, "Icon = @v", CustomFolder + "images/" + form["icon"]);
                    break;
                case "CHKwidgettable":
                    if (form["Canedit"] != null) Update(context, id, "CanEdit = @v", form["Canedit"] == "1");
                    else if (form["IsAssetManagement"] != null) Update(context, id, "Category = (Category & ~1) | @v", form["IsAssetManagement"] == "1" ? 1 : 0);
                    else if (form["IsHelpdesk"] != null) Update(context, id, "Category = (Category & ~2) | @v", form["IsHelpdesk"] == "1" ? 2 : 0);
                    break;
                case "delwidgets":
                    if (!IsCustom(id)) { JsonReply.Write(context, true, Tr.Do("Widget not found")); break; }
                    DB.ExecuteNonQuery("DELETE FROM tsysTabControls WHERE ControlID = @id", DB.NewDBParameter("@id", id));
                    DB.ExecuteNonQuery("DELETE FROM tsysWidgets WHERE ControlID = @id", DB.NewDBParameter("@id", id));
                    JsonReply.Write(context, false, "");
                    break;
            }
        }

        private static int Category(bool assetManagement, bool helpdesk) =>
            (int)((assetManagement ? WidgetCategory.AssetManagement : 0) | (helpdesk ? WidgetCategory.Helpdesk : 0));

        private static void Add(HttpContext context, string name, string page, string icon, bool canEdit, int category, List<string> icons)
        {
            name = (name ?? "").Trim();
            page = (page ?? "").Trim().TrimStart('/');
            if (name.Length == 0 || page.Length == 0)
            {
                JsonReply.Write(context, true, Tr.Do("Widget name and web page are required"));
                return;
            }
            if (page.StartsWith(CustomFolder, StringComparison.OrdinalIgnoreCase)) page = page.Substring(CustomFolder.Length);
            DB.ExecuteNonQuery("INSERT INTO tsysWidgets (Controlname, Icon, Url, CanEdit, Category, Custom) VALUES (@name, @icon, @url, @canEdit, @category, 1)",
                DB.NewDBParameter("@name", name), DB.NewDBParameter("@icon", CustomFolder + "images/" + (icons.Contains(icon ?? "") ? icon : "widget.png")),
                DB.NewDBParameter("@url", CustomFolder + page), DB.NewDBParameter("@canEdit", canEdit), DB.NewDBParameter("@category", category));
            JsonReply.Write(context, false, "");
        }

        private static void Update(HttpContext context, int id, string set, object value)
        {
            if (!IsCustom(id))
            {
                JsonReply.Write(context, true, Tr.Do("Widget not found"));
                return;
            }
            DB.ExecuteNonQuery("UPDATE tsysWidgets SET " + set + " WHERE ControlID = @id", DB.NewDBParameter("@v", value), DB.NewDBParameter("@id", id));
            JsonReply.Write(context, false, "");
        }

        private static bool IsCustom(int id) =>
            DB.ExecuteDataset("SELECT ControlID FROM tsysWidgets WHERE ControlID = @id AND Custom = 1", DB.NewDBParameter("@id", id)).Rows.Count > 0;

        internal static List<string> IconFiles(HttpContext context)
        {
            var folder = context.Server.MapPath("~/" + CustomFolder + "images");
            if (!Directory.Exists(folder)) return new List<string>();
            return Directory.GetFiles(folder).Select(Path.GetFileName)
                .Where(f => f.EndsWith(".png", StringComparison.OrdinalIgnoreCase) || f.EndsWith(".gif", StringComparison.OrdinalIgnoreCase) || f.EndsWith(".jpg", StringComparison.OrdinalIgnoreCase))
                .OrderBy(f => f, StringComparer.OrdinalIgnoreCase).ToList();
        }
    }
}
