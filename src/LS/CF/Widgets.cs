// The widget configuration (configuration/Widgets/Default.aspx): the standard widgets (fixed) and the custom ones
// (tsysWidgets.Custom = 1, pages in ~/WidgetsCustom, editable through WidgetActions.aspx), with the icons a custom
// widget may take (~/WidgetsCustom/images).
using System.Collections.Generic;
using System.Data;
using System.Web;

namespace LS.CF
{
    public static class Widgets
    {
        public static void Load(ref List<string> icons, ref DataTable standardWidgets, ref DataTable widgets)
        {
            icons = WidgetActions.IconFiles(HttpContext.Current);
            const string columns = "SELECT ControlID, Controlname AS ControlName, Url AS Path, Icon, CanEdit, Category FROM tsysWidgets WHERE Custom = @custom ORDER BY Controlname";
            standardWidgets = DB.ExecuteDataset(columns, DB.NewDBParameter("@custom", false));
            widgets = DB.ExecuteDataset(columns, DB.NewDBParameter("@custom", true));
        }
    }
}
