/*
 * Serves the asset deployments page: a page load first runs the AssetAccess permission check and
 * then fills the public Deployments table, which the page markup reads.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using LS;
using LS.CF;
using LS.Enums;
using System.Web.SessionState;
using ASP;

public class AssetDeployments_CodeBehind : LS.NoViewStatePage, IRequiresSessionState, IReadOnlySessionState
{
    /// <summary>
    /// Null until Page_Load, where it is set through the ref argument of the load call.
    /// </summary>
    public DataTable Deployments;

    new protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }

    new protected global_asax ApplicationInstance
    {
        get
        {
            return ((global_asax)(this.Context.ApplicationInstance));
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.AssetAccess);
        LS.CF.AssetDeployments.Load(ref Deployments);
    }


}
