// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
using Microsoft.Extensions.DependencyInjection;

namespace PrineMex.BL.NetworkDiscovery;

public static partial class Configuration
{
    // registers the network discovery (OT/IoMT hub) managers that 056's NetworkDiscoveryController and the scanners take
    public static void ConfigureNetworkDiscovery(IServiceCollection e)
    {
        e.AddSingleton<PrineMex.IBL.NetworkDiscovery.ILinkManager, LinkManager>();
        e.AddSingleton<PrineMex.IBL.NetworkDiscovery.IScanDataManager, ScanDataManager>();
        e.AddSingleton<PrineMex.Domain.OT.IScanDataManagerOT, ScanDataManagerOT>();
        e.AddSingleton<PrineMex.Domain.OT.IScanDataManagerIoMT, ScanDataManagerIoMT>();
        e.AddSingleton<PrineMex.IBL.NetworkDiscovery.OT.IDeduplicationManagerOT, DeduplicationManagerOT>();
    }
}

public class LinkManager : PrineMex.IBL.NetworkDiscovery.ILinkManager
{
    public Task<dynamic> EncryptResponse(object linkStatusResponse) => throw new NotImplementedException();
    public PrineMex.Domain.OT.HubLink GetHubLink(System.Guid hubId) => throw new NotImplementedException();
    public Task LinkingRequest(PrineMex.Domain.OT.LinkingRequest linkingRequest) => throw new NotImplementedException();
    public Task<dynamic> LinkStatusRequest(PrineMex.Domain.OT.LinkStatusRequest linkStatusRequest) => throw new NotImplementedException();
    public void ProcessOtHubStatus(PrineMex.Domain.OT.DataPackage otHubStatusPackage) => throw new NotImplementedException();
    public void UnlinkRequest(object hubId) => throw new NotImplementedException();
    public void UpdateLastSync(object hubId) => throw new NotImplementedException();
}

public class ScanDataManager : PrineMex.IBL.NetworkDiscovery.IScanDataManager
{
    public FluentResults.Result ProcessData(byte[] data, long originalSize, string installationType) => throw new NotImplementedException();
}

public class ScanDataManagerOT : PrineMex.Domain.OT.IScanDataManagerOT
{
    public void HandleOTAssetJson(PrineMex.Domain.OT.DataPackage otAssetDataPackage) => throw new NotImplementedException();
}

public class ScanDataManagerIoMT : PrineMex.Domain.OT.IScanDataManagerIoMT
{
    public Task HandleIoMTData(PrineMex.Domain.OT.DataPackage iomtAssetDataPackage) => throw new NotImplementedException();
}

public class DeduplicationManagerOT : PrineMex.IBL.NetworkDiscovery.OT.IDeduplicationManagerOT
{
    public PrineMex.Domain.Asset GetExistingAsset(object mac, Miletra.EF.Toolkit.IDbContext context) => throw new NotImplementedException();
    public bool IsExistingDataMoreImportant(object assetIdNumeric, object existingType) => throw new NotImplementedException();
}
