/*
 * Serves a configuration page: it checks the current user against the configuration permission,
 * then fills the page's public fields with license, service, update, agent, API key, trial and
 * site mode data in one call.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using LS;
using LS.Controllers;
using System.Data;
using LS.Enums;

public partial class Configuration_Default : NoViewStatePage
{
    /// <summary>
    /// Set from the cache when the page object is built, before Page_Load runs; the cast fails if
    /// the cached item is not a License.
    /// </summary>
    public License license = (License)CacheController.GetFromCache(CacheItem.License);
    public LicenseType LicenseEdition;
    public LicenseStatus LicenseStatus;
    public string Validuntil;

    public DataTable Dsservices;
    public string Serviceversion;
    public bool Updates;
    public string Webversion;
    public DataTable agentlicenses;
    public DataTable standardlicense;
    public DataTable apikeys;
    public bool standardused;
    public int activeagents;
    public bool agenttrial;
    public string agenttrialvalidto;
    public int trialleft;
    public SiteMode siteMode;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs before the data load, so the permission check comes first.
        LS.User.Current().CheckRoleRedirect(Enums.Permission.ConfigurationPage);
        // Fills every public field except license, each passed by reference.
        LS.CF.Default.Load(ref Dsservices, ref LicenseEdition, ref LicenseStatus, ref Serviceversion, ref Validuntil, ref Webversion, ref Updates, ref agentlicenses, ref standardlicense, ref standardused, ref apikeys, ref activeagents, ref agenttrial, ref agenttrialvalidto, ref trialleft, ref siteMode);
    }
}
