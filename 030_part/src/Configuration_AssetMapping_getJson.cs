/*
 * A page whose load runs the Configuration permission check and then calls LS.CF.AssetMapping.Load
 * with no arguments, so that method gets neither the sender nor the event data from this page.
 */
using System;
using System.Web;
using System.Web.Profile;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Security;

public class Configuration_AssetMapping_getJson : LS.NoViewStatePage, IRequiresSessionState, IReadOnlySessionState
{
    protected DefaultProfile Profile { get { return (DefaultProfile)this.Context.Profile; } }
    protected ASP.global_asax ApplicationInstance { get { return (ASP.global_asax)this.Context.ApplicationInstance; } }
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Configuration);
        LS.CF.AssetMapping.Load();
    }
}
