/*
 * Loads an iframe widget after checking that the user has SeeReports or is an agent, handing the
 * URL, height, title, URL array and related fields by ref to Widgets.Iframe.Load.
 */
using System.Web;
using System.Web.SessionState;
using System;
using LS;
using LS.Models;
// the LS namespaces the code names by their last part
using Enums = LS.Enums;
using Widgets = LS.Widgets;

public partial class Widgets_Site : BaseControl , IRequiresSessionState
{
    public string url = "";
    public int height = 300;
    public string Title;
    /// <summary>
    /// Seven empty slots exist before Load runs, so it receives a non-null array.
    /// </summary>
    public string[] URLs = new string[7];
    public bool dailyURL;
    public string UrlUsed = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!User.Current().IsInRole(Enums.Permission.SeeReports) && !User.Current().IsAgent())
        {
            Response.Redirect(General.PathPrefix() + "noaccess.aspx?failed=1&permissions=" + WebUser.GetPermissionDescription(Enums.Permission.SeeReports) + "%20or%20Agent%20Permissions");
        }

        // Set before Load, so this is the title Load starts from and keeps unless it assigns
        // another.
        Title = "iFrame";

        Widgets.Iframe.Load(ref WidgetForm, ref url, ref height, ref Title, ref URLs, ref dailyURL, ref UrlUsed);
        save.Text = LS.Tr.Do("Save Settings"); // Translate title
    }
}
