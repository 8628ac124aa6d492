/*
 * Declares three fields on a partial Web Forms page class, with no logic.
 */
using LS;

public partial class Scanning_ScanningMethods_ScanServer : System.Web.UI.Page {
    
    protected string Scanserver;
    public License license;
    protected bool MigrateToNetworkDiscovery;
}
