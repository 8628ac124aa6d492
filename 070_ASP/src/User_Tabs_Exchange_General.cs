/*
 * Code-behind for the Exchange tab: Page_Load enforces the ViewComputers permission, then, if the
 * cached license grants feature access, loads the Exchange user for the userId request value into
 * UserExchangeData for rendering.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LS;
using LS.DAL;
using LS.Controllers.Exchange;
using LS.Controllers;
using LS.Models.Exchange;
using LS.Enums;

public class User_Tabs_Exchange_General : LS.NoViewStatePage, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Remains null when the license check fails or no user is found; the render method tests it to
    /// choose its branch.
    /// </summary>
    public LS.Models.Exchange.ExchangeUser UserExchangeData;

    private static ExchangeUserController ExchangeUserController = new ExchangeUserController(new ExchangeUserRepository(), new ExchangeServerController(new ExchangeServerRepository()));

    /// <summary>
    /// Gets the current Profile for the request.
    /// </summary>
    protected System.Web.Profile.DefaultProfile Profile {
        get {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    /// <summary>
    /// Gets the <see cref="T:ASP.global_asax"/> instance for this application.
    /// </summary>
    protected ASP.global_asax ApplicationInstance {
        get {
            return ((ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.ViewComputers);

        // A missing userId converts to 0, while a non-numeric one makes Convert.ToInt32 throw.
        if (((License)CacheController.GetFromCache(CacheItem.LA)).HasAccessToFeatures()) {
            //try to load exchange info for current user
            UserExchangeData = ExchangeUserController.GetExchangeUser(Convert.ToInt32(Request["userId"]));
        }
    }
}
