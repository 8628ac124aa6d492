/*
 * Renders the asset groups start page. It checks for the ManageSystem permission, marks the
 * response as uncacheable, and stores the AssetGroups.Load result in ViewModel for the request.
 */
using System;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LS.Enums;
using LS.CF;
using LS;
using ASP;
using LS.Models.ViewModels;

public class configuration_Asset_Groups_Default : LS.NoViewStatePage, System.Web.SessionState.IRequiresSessionState, System.Web.SessionState.IReadOnlySessionState
{

    public AssetGroupsViewModel ViewModel;

    protected new System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (System.Web.Profile.DefaultProfile) this.Context.Profile;
        }
    }

    protected new ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax) this.Context.ApplicationInstance;
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.ManageSystem);
        Response.CacheControl = "no-cache";
        Response.AddHeader("Pragma", "no-cache");
        Response.Expires = -1;
        ViewModel=AssetGroups.Load();
    }
}
