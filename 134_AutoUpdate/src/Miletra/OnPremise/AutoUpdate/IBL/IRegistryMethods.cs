/*
 * Declares registry reads: the Windows product name, flags for an installed website, service and
 * database, asset state, network discovery location and uninstall string, SQL Server presence, and
 * a TLS result for a path.
 */
namespace Miletra.OnPremise.AutoUpdate.IBL;

public interface IRegistryMethods
{
    public string GetWindowsProductName();
    public bool GetIsWebsiteInstalled();
    public bool GetIsServiceInstalled();
    public bool GetIsDatabaseInstalled();
    public string GetAssetState();
    public string GetNetworkDiscoveryInstallLocation();
    public string GetNetworkDiscoveryUninstallString();
    public bool GetIsSqlServer();
    public bool GetTlsResult(string path);
}
