/*
 * Code-behind for a scan server page. On load it checks the MiletraScan permission, then fills its
 * public fields in one call to ScanningMethods.Load so the markup can read them. GetType turns a
 * numeric type code into a text label.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LS;
using LS.Enums;

public partial class Scanning_ScanningMethods_ScanServer : NoViewStatePage
{
    public DataTable OUfilter;
    public string Scanserver;
    public DataTable ServerDetails;
    public DataTable Servers;
    public DataTable Sitefilter;
    public DataTable ReportScan;
    public int licensedAssets;
    public DataTable DomainControllers;
    public bool MigrateToNetworkDiscovery;

    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(Permission.MiletraScan);
        LS.CF.ScanningMethods.Load(out Scanserver, out ServerDetails, out OUfilter, out Sitefilter, out Servers, out ReportScan, out licensedAssets, out DomainControllers, out MigrateToNetworkDiscovery);
    }

    /// <summary>
    /// Read from the cache when the page object is built, before Page_Load runs. The direct cast
    /// throws if the cached item is not a License.
    /// </summary>
    public LS.License license = (LS.License)(LS.Controllers.CacheController.GetFromCache(CacheItem.License));

    /// <summary>
    /// Codes 2 and 5 both give "SNMP", and any other code gives "error". A null argument throws at
    /// ToString before the switch.
    /// </summary>
    public string GetType(object type)
    {
        var CLType = type.ToString();
        switch (CLType)
        {
            case "1": return "Windows";
            case "2": return "SNMP";
            case "3": return "SSH";
            case "4": return "VMware";
            case "5": return "SNMP";
            case "6": return "SSHCertificate";
            default: return "error";
        }
    }
}
