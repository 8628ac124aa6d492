/*
 * Serves the widget dashboard page. Unauthenticated requests are sent to login unless a session
 * web user exists with custom authentication. Website access and the asset overview permission are
 * then checked, and Default.Load fills the public tab, template, widget and scan fields through
 * ref parameters, using the page controls passed in.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS;
using LS.Enums;
using LS.WS;
using HtmlGenericControl = System.Web.UI.HtmlControls.HtmlGenericControl;

public partial class ViewPage : NoViewStatePage
{
    protected HtmlGenericControl Div1;
    protected HtmlGenericControl body;
    protected RadioButtonList template;
    protected DataList listDiv;
    protected HtmlGenericControl pageHeader;
    protected HtmlGenericControl mainWidgets;

    public int TemplateID = 1;
    public string Loadertext;
    public int NumberOfWidgets;
    public int tabID;
    public bool isGlobal;
    public DateTime? LastScan;
    public DataTable DsTabs;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!HttpContext.Current.User.Identity.IsAuthenticated)
        {
            // Either condition failing sends the visitor to the login page.
            if (Session["Webuser"] == null || !LS.User.Current().CustomAuth)
            {
                General.RedirectToLogin();
            }
        }

        LS.User.Current().CheckUserWebsiteAccess();
        LS.User.Current().CheckRoleRedirect(Permission.AssetOverview);
        // The public fields keep whatever Default.Load writes back; TemplateID is 1 unless Load
        // changes it.
        Default.Load(sender, e, ref tabID, ref TemplateID, ref NumberOfWidgets, ref Loadertext, ref DsTabs, template, pageHeader, mainWidgets, listDiv, ref isGlobal, ref LastScan);
    }
}
