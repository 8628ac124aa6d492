/*
 * Serves a configuration page that first checks the current user for the Configuration permission
 * and then fills its public fields with service, license, API key, agent trial and site mode data
 * in one call to LS.CF.Default.Load.
 */
using System;

namespace ASP
{
    using System.Configuration;
    using System.Data;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
}

public class Configuration_Default : global::LS.NoViewStatePage
{
    public global::LS.Enums.LicenseType LicenseEdition;

    public global::LS.LicenseStatus LicenseStatus;

    public string Validuntil;

    public global::System.Data.DataTable Dsservices;

    public string Serviceversion;

    public bool Updates;

    public string Webversion;

    public global::System.Data.DataTable agentlicenses;

    public global::System.Data.DataTable standardlicense;

    public global::System.Data.DataTable apikeys;

    public bool standardused;

    public int activeagents;

    public bool agenttrial;

    public string agenttrialvalidto;

    public int trialleft;

    public global::LS.Enums.SiteMode siteMode;

    /// <summary>
    /// Runs when the page object is constructed, before Page_Load and its permission check; a
    /// cached null passes the cast, but a non-License object throws InvalidCastException.
    /// </summary>
    public global::LS.License license = (global::LS.License)global::LS.Controllers.CacheController.GetFromCache(global::LS.Enums.CacheItem.License);

    protected void Page_Load(object sender, global::System.EventArgs e)
    {
        // Comes before the load so the permission check happens ahead of any data gathering.
        global::LS.User.Current().CheckRoleRedirect(global::LS.Enums.Permission.Configuration);
        // Every field goes by ref, so Load writes its results straight into this page's fields.
        global::LS.CF.Default.Load(ref Dsservices, ref LicenseEdition, ref LicenseStatus, ref Serviceversion, ref Validuntil, ref Webversion, ref Updates, ref agentlicenses, ref standardlicense, ref standardused, ref apikeys, ref activeagents, ref agenttrial, ref agenttrialvalidto, ref trialleft, ref siteMode);
    }
}
