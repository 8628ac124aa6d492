// [SVC-9] The licence check the hub data routes (056 NetworkDiscoveryController) ask before taking a hub's assets: the scan
// configuration's own asset-creation check (ScanConfiguration.ShouldStopAssetCreation: over the licence's asset limit and no active
// cloud link), on a connection of its own.
namespace PrineMex.BL.Licenses.LicenseFactories;

public partial class LicenseManager : PrineMex.LECServiceAgent.Interfaces.IBL.ILicenseManager
{
    private readonly System.IServiceProvider services;

    public LicenseManager(string arg0, System.IServiceProvider arg1) => services = arg1;

    public bool ShouldStopAssetCreation()
    {
        using var conn = PrineMex.DL.Infrastructure.DB.Instance.NewDbConnection();
        PrineMex.DL.Infrastructure.DB.Instance.OpenConn(conn);
        return Microsoft.Extensions.DependencyInjection.ServiceProviderServiceExtensions.GetRequiredService<PrineMex.BL.IScanConfig>(services).ShouldStopAssetCreation(conn);
    }
}
