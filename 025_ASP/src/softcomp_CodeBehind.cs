/*
 * Loads an asset's Windows software, serials, antivirus, features, SQL Servers and installed
 * updates in one Softcomp.Load call, filtered by the filter request value. It also sets the cached
 * license and a Base64 feature gating string. The filter is parsed first because Load receives it
 * by ref together with the output collections.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text;

using LS;
using LS.DAL;
using LS.Controllers;
using LS.WS;
using LS.Models;
using LS.Models.SQL_Server;
using LS.Enums;



public partial class softcomp : LS.NoViewStatePage, System.Web.SessionState.IRequiresSessionState, System.Web.SessionState.IReadOnlySessionState
{
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Enums.Permission.ViewAssetInformation);

        // A missing or unknown filter sets SoftwareFilter to the enum's default value, the same
        // value its initializer gives.
        Enum.TryParse(Request["filter"], out SoftwareFilter);
        
        // Every collection goes by ref, so Load may replace the empty defaults; SqlServers has no
        // initializer and holds only what Load assigns.
        Softcomp.Load(ref DsSoftware, ref DsSerials, ref DsAntivirus, ref DsAntivirusSoftware, ref DsFeatures, ref SqlServers, ref SoftwareFilter, ref InstalledUpdates);
        License = (LS.License)CacheController.GetFromCache(CacheItem.LicenseBase);
        
        //Feature gating
        var parameters = Encoding.UTF8.GetBytes("pid="+Master.license.OrderReference+"&email="+Master.license.Orderedby+"&licensetype="+Master.license.Edition);
        // Uses the same encoding as the asset page: pid, email and license type joined as a query
        // string, then UTF-8 bytes turned into Base64. It reads Master.license, not the License
        // field set above.
        FeatureGatingQuerystring = System.Convert.ToBase64String(parameters);

    }

    public DataTable DsSoftware = new DataTable();
    public DataTable DsSerials = new DataTable();
    public DataTable DsAntivirus = new DataTable();
    public DataTable DsAntivirusSoftware = new DataTable();
    public DataTable DsFeatures = new DataTable();
    public List<SqlServer> SqlServers;
    public List<InstalledUpdate> InstalledUpdates = new List<InstalledUpdate>();
    public LS.License License;
    public string FeatureGatingQuerystring;

    public WindowsSoftwareFilterType SoftwareFilter = new WindowsSoftwareFilterType();
}
