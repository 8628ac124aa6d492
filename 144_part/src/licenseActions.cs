/*
 * Page_Load makes a single call to LS.MiletraLicenseActions.Load. The page implements
 * IRequiresSessionState without the read-only marker, so that call gets writable session state.
 */
using System;
using System.Web;
using System.Security.Cryptography;
using System.Web.UI.WebControls;
using System.Web.Profile;
using System.Web.Security;
using LS;
using LS.Controllers;
using LS.CustomControls;
using LS.Enums;
using LS.WS.Exclude;
using LS.UserPreferences;
using LS.WS.Components;
using LS.WS.LoginVerifier;
using System.Web.UI;

[global::System.Serializable]
public class licenseActions : global::LS.NoViewStatePage, global::System.Web.SessionState.IRequiresSessionState
{
    protected global::System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (global::System.Web.Profile.DefaultProfile)this.Context.Profile;
        }
    }

    /// <summary>
    /// Casts the running HttpApplication to the site's global_asax class.
    /// </summary>
    protected global::ASP.global_asax ApplicationInstance
    {
        get
        {
            return (global::ASP.global_asax)this.Context.ApplicationInstance;
        }
    }

    protected void Page_Load(global::System.Object sender, global::System.EventArgs e)
    {
        global::LS.MiletraLicenseActions.Load();
    }
}
