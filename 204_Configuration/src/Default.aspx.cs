/*
 * Gathers configuration and licensing data for a management page. Page_Load first checks the
 * current user for Management permission, then one call to CF.Default.Load fills the page's public
 * fields in place.
 */
using System;
using LS;
using LS.DAL;
using LS.Controllers;
using LS.Enums;
using CF = LS.CF;
using Enums = LS.Enums;
using System.Data;

public partial class Configuration_Default : LS.NoViewStatePage
{
    public Enums.LicenseType LicenseEdition;
    public LS.LicenseStatus LicenseStatus;
    public string Validuntil;
    public DataTable Dsservices;
    public string Serviceversion;
    public bool Updates;
    public string Webversion;
    public DataTable agentlicenses;
    public DataTable standardlicense;
    public DataTable apikeys;
    /// <summary>
    /// These start as false or zero and keep that value unless Load assigns them.
    /// </summary>
    public bool standardused = false;
    public int activeagents;
    public bool agenttrial = false; 
    public string agenttrialvalidto;
    public int trialleft = 0;
    public LS.Enums.SiteMode siteMode;
        
    /// <summary>
    /// This field initializer runs when the page object is constructed, so the cache read happens
    /// before Page_Load and its permission check.
    /// </summary>
    public LS.License license = (LS.License)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.License);

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Enums.Permission.Management);
        // Arguments are passed by ref so Load can assign each field directly. Same-typed ones,
        // such as the several strings, bools and DataTables, are matched to Load's parameters only
        // by position.
        CF.Default.Load(ref Dsservices, ref LicenseEdition, ref LicenseStatus, ref Serviceversion, ref Validuntil, ref Webversion, ref Updates, ref agentlicenses, ref standardlicense, ref standardused, ref apikeys, ref activeagents, ref agenttrial, ref agenttrialvalidto, ref trialleft, ref siteMode);
    }
}
