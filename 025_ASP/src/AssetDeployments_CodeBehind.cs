/*
 * Serves an asset deployments view: the user's role is checked first, then AssetDeployments.Load
 * fills the public Deployments table that the markup renders.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using LS;
using LS.Controllers;
using LS.DAL;
using LS.Enums;
using LS.Models;
using LS.Models.SQL_Server;
using LS.WS;
using LS.CF;

    
public partial class AssetDeployments_CodeBehind:LS.NoViewStatePage, System.Web.SessionState.IRequiresSessionState, System.Web.SessionState.IReadOnlySessionState
{ 
    protected void Page_Load(object sender, EventArgs e)
    {
        // verify that the current user is allowed to open this page
        LS.User.Current().CheckRoleRedirect(Enums.Permission.ViewAssetInformation);
        // Deployments has no initializer, so it holds only what this call assigns through the ref
        // parameter.
        AssetDeployments.Load(ref Deployments);
    }
    public DataTable Deployments;
}
