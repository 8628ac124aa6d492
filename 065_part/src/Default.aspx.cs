/*
 * Page_Load checks the current user against the Modify permission, then passes the page's sixteen
 * public fields by reference to LS.CF.Default.Load, which fills them with service, license, agent,
 * API key and site mode values.
 */
using System;
using System.Data.SqlClient;
using System.Data;

using LS;
using LS.Controllers;
using LS.UserControls.QuickNav;
using LS.NaviCore.Dropdown.Controls;
using LS.Enums;

public partial class Configuration_Default : LS.NoViewStatePage
{
    public LicenseType LicenseEdition;
    public LicenseStatus LicenseStatus;
    public string Validuntil; //license valid
    public DataTable Dsservices; //service summary
    public string Serviceversion;
    public bool Updates;
    public string Webversion;
    public DataTable agentlicenses;
    public DataTable standardlicense;
    public DataTable apikeys;
    public bool standardused;
    public int activeagents; //standardagents
    public bool agenttrial;
    public string agenttrialvalidto;
    public int trialleft;
    public SiteMode siteMode;

    /// <summary>
    /// Read from the cache when the page object is built, before Page_Load runs; the cast throws if
    /// the cached item is not a License.
    /// </summary>
    public License license = (License)LS.Controllers.CacheController.GetFromCache(CacheItem.License);

    protected void Page_Load(object sender, EventArgs e)
    {
        User current = User.Current();
        // Runs before the load, so data is fetched only after this check returns.
        current.CheckRoleRedirect(LS.Enums.Permission.Modify);

        // The ref arguments must stay in the order of Load's parameters, because each value is
        // written straight into its matching field.
        LS.CF.Default.Load(
            ref Dsservices,
            ref LicenseEdition,
            ref LicenseStatus,
            ref Serviceversion,
            ref Validuntil,
            ref Webversion,
            ref Updates,
            ref agentlicenses,
            ref standardlicense,
            ref standardused,
            ref apikeys,
            ref activeagents,
            ref agenttrial,
            ref agenttrialvalidto,
            ref trialleft,
            ref siteMode
        );


    }
}
