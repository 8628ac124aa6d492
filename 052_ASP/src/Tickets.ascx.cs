/*
 * Page_Load admits only administrators or agents, redirecting others to the no-access page, then
 * lets a shared tickets loader fill the title, type and data fields by reference.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using LS;

public partial class Widgets_Tickets : LS.BaseControl
{
    public string title = Tr.Do("My tickets");
    public string type = "2";
    public DataTable data;

    protected void Page_Load(object sender, EventArgs e)
    {
        General.CheckWebsiteAccess();

        if (!User.Current().IsInRole(LS.Enums.Permission.Administrator) && !User.Current().IsAgent())
        {
            // Redirect(string) ends the response, so the loader never runs for a refused user; the
            // appended text is already URL-encoded.
            this.Response.Redirect(General.PathPrefix() + "noaccess.aspx?failed=1&permissions=" + LS.Models.WebUser.GetPermissionDescription(LS.Enums.Permission.Administrator) + "%20or%20Agent%20Permissions");
        }

        LS.Widgets.Tickets.Load(sender, e, ref WidgetForm, ref title, ref type, ref data);
        save.Text = Tr.Do("Save Settings", LS.Tr.TranslationEncoding.None);
    }
}
