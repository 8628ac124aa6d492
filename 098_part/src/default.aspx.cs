/*
 * Guards the main dashboard, then lets WS.Default.Load fill its fields by reference and populate
 * the passed template, header, widget and list controls.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS;
using UIHelpers;

using Resources;
using System.Data;
using System.Web.Security;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.WebParts;
using LS.Models.ViewModels;
using LS.Models;

public partial class ViewPage : NoViewStatePage
{
    public int TemplateID = 1;
    public string Loadertext;
    public int NumberOfWidgets;
    public int tabID;
    public bool isGlobal;
    public DateTime? LastScan;
    public DataTable DsTabs;

    /// <summary>
    /// Page load event handler, first load stuff
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {

        if (!HttpContext.Current.User.Identity.IsAuthenticated)
        {
            // A request without a normal authenticated identity passes only if a Webuser session
            // exists and the current user uses custom authentication.
            if (Session["Webuser"] == null || !LS.User.Current().CustomAuth)
            {
                General.RedirectToLogin();
            }
        }
        LS.User.Current().CheckUserWebsiteAccess();
        LS.User.Current().CheckRoleRedirect(Enums.Permission.WebsiteAssetsRO);
        
        // Every ref field here, such as tabID and LastScan, gets its value from this call.
        WS.Default.Load(sender, e, ref tabID, ref TemplateID, ref NumberOfWidgets, ref Loadertext, ref DsTabs, template, pageHeader, mainWidgets, listDiv, ref isGlobal, ref LastScan);
    }

    /// <summary>
    /// Hides the base Master so markup gets the typed main_master, and the cast throws if another
    /// master is used.
    /// </summary>
    public new ASP.main_master Master
    {
        get { return (ASP.main_master)base.Master; }
    }
}
