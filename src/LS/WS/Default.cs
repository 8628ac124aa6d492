// The start page's dashboard (Default.aspx): the user's tabs and the global tabs (tsysTabs), the chosen tab's
// layout template, its widgets placed in columns (tsysTabControls, tsysWidgets) with the script that loads each
// widget's content, and the list of widgets that can be added.
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace LS.WS
{
    public static class Default
    {
        public static void Load(object sender, EventArgs e, ref int tabID, ref int TemplateID, ref int NumberOfWidgets, ref string Loadertext,
            ref DataTable DsTabs, RadioButtonList template, HtmlGenericControl pageHeader, HtmlGenericControl mainWidgets, DataList listDiv,
            ref bool isGlobal, ref DateTime? LastScan)
        {
            var request = HttpContext.Current.Request;
            var user = User.Current();
            DsTabs = DB.ExecuteDataset("SELECT tabid, TabName, GlobalTabs, TemplateID FROM tsysTabs WHERE userid = @userId OR GlobalTabs = 1 ORDER BY TabOrder, tabid",
                DB.NewDBParameter("@userId", user.UserId));

            DataRow tab = null;
            int.TryParse(request["tabID"], out var requested);
            foreach (DataRow row in DsTabs.Rows)
                if (tab == null || Convert.ToInt32(row["tabid"]) == requested) tab = row;
            tabID = tab == null ? 0 : Convert.ToInt32(tab["tabid"]);
            TemplateID = tab == null ? 1 : Convert.ToInt32(tab["TemplateID"]);
            isGlobal = tab != null && Convert.ToBoolean(tab["GlobalTabs"]);
            LastScan = null;
            template.SelectedValue = TemplateID.ToString();

            listDiv.DataSource = DB.ExecuteDataset("SELECT ControlID, Controlname, Icon FROM tsysWidgets ORDER BY Controlname");
            listDiv.DataBind();

            var widgets = DB.ExecuteDataset("SELECT tsysTabControls.ID, tsysTabControls.ColumnID, tsysWidgets.Controlname, tsysWidgets.Url FROM tsysTabControls " +
                                            "JOIN tsysWidgets ON tsysWidgets.ControlID = tsysTabControls.ControlID WHERE tsysTabControls.TabID = @tabId ORDER BY tsysTabControls.ColumnID, tsysTabControls.RowID",
                DB.NewDBParameter("@tabId", tabID));
            NumberOfWidgets = widgets.Rows.Count;

            // one column per template column count: templates 1-2 have that many columns, the others three
            int columns = TemplateID <= 2 ? TemplateID : 3;
            var loader = new StringBuilder();
            for (int c = 1; c <= columns; c++)
            {
                var column = new HtmlGenericControl("div");
                column.Attributes["class"] = "column";
                column.Attributes["xml:lang"] = c.ToString();
                foreach (DataRow w in widgets.Rows)
                {
                    if (Convert.ToInt32(w["ColumnID"]) != c) continue;
                    var id = Convert.ToInt32(w["ID"]);
                    column.Controls.Add(new System.Web.UI.LiteralControl("<div class=\"dragbox drbox\" xml:lang=\"" + id + "\" id=\"DragControl" + id + "\"><div class=\"box_top\"><span>" +
                                                           HttpUtility.HtmlEncode(Convert.ToString(w["Controlname"])) + "</span></div><div id=\"drbox" + id + "\" class=\"box_main\"></div></div>"));
                    loader.Append("$('#drbox" + id + "').load('" + HttpUtility.JavaScriptStringEncode(General.PathPrefix() + Convert.ToString(w["Url"])) + "?id=" + id + "');");
                }
                mainWidgets.Controls.Add(column);
            }
            Loadertext = loader.ToString();
        }
    }
}
