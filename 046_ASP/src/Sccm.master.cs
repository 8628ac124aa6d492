/*
 * Master page code for the SCCM asset views; on each load it runs the current user's role check
 * against the Audit permission.
 */
using System;
using LS;

public class Asset_SCCM_Sccm : System.Web.UI.MasterPage
{
    protected System.Web.UI.WebControls.ContentPlaceHolder SccmContent;
    /// <summary>
    /// Hides the inherited Profile with a cast of Context.Profile, so a profile of another type
    /// throws InvalidCastException.
    /// </summary>
    protected new System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
    }
    protected new ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)Context.ApplicationInstance; }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(LS.Enums.Permission.Audit);
    }
}
