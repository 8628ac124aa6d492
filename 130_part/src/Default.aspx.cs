/*
 * Sets up a configuration page. On every load it first checks that the current user has
 * support-access permission, then fills the public fields from one loader call and a separate
 * cloud-management check.
 */
using System;
using System.Data;
using LS;
using Miletra.Dal.ResultClasses;

public partial class Configuration_Default : NoViewStatePage
{
    #region Properties

    // Initialising controller values for noviewstate
    public License license = (License)LS.Controllers.CacheController.GetFromCache(Enums.CacheItem.License);

    /// <summary>
    /// These fields are reassigned on each Page_Load. The license field above is set earlier, when
    /// the page is constructed, and its cast turns a null cache entry into null.
    /// </summary>
    public LS.Enums.LicenseType LicenseEdition;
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
    public Enums.SiteMode siteMode;
    public bool licenseManagedFromCloud;

    #endregion Properties

    /// <summary>
    /// Standard eventhandler for major events and page load
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // This check runs before the loader so that the role check comes ahead of any data access.
        User.Current().CheckRoleRedirect(Enums.Permission.SupportAccess);

        // When Load returns normally, C# guarantees that every out argument has been assigned, so
        // all the fields listed before license management are set here.
        CF.Default.Load(
                out Dsservices,
                out LicenseEdition,
                out LicenseStatus,
                out Serviceversion,
                out Validuntil,
                out Webversion,
                out Updates,
                out agentlicenses,
                out standardlicense,
                out standardused,
                out apikeys,
                out activeagents,
                out agenttrial,
                out agenttrialvalidto,
                out trialleft,
                out siteMode);
        licenseManagedFromCloud = CF.LicenseSaveKey.IsLicenseManagedFromCloud();
    }
}
