// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.BL.NetworkDiscovery;

using Microsoft.Extensions.DependencyInjection;

public static partial class Configuration
{
    // the Network Discovery services the API controllers (056) and the scanners (IDeduplicationManagerOT) resolve
    public static void ConfigureNetworkDiscovery(IServiceCollection e)
    {
        e.AddSingleton<PrineMex.IBL.NetworkDiscovery.ILinkManager, LinkManager>();
        e.AddSingleton<PrineMex.IBL.NetworkDiscovery.IScanDataManager, ScanDataManager>();
        e.AddSingleton<PrineMex.Domain.OT.IScanDataManagerOT, ScanDataManagerOT>();
        e.AddSingleton<PrineMex.Domain.OT.IScanDataManagerIoMT, ScanDataManagerIoMT>();
        e.AddSingleton<PrineMex.IBL.NetworkDiscovery.OT.IDeduplicationManagerOT, DeduplicationManagerOT>();
    }
}

public partial class ScanDataManager : PrineMex.IBL.NetworkDiscovery.IScanDataManager
{
    public FluentResults.Result ProcessData(byte[] data, long originalSize, string installationType) => throw new NotImplementedException();
}

public partial class ScanDataManagerIoMT : PrineMex.Domain.OT.IScanDataManagerIoMT
{
    public Task HandleIoMTData(PrineMex.Domain.OT.DataPackage iomtAssetDataPackage) => throw new NotImplementedException();
}

public partial class DeduplicationManagerOT : PrineMex.IBL.NetworkDiscovery.OT.IDeduplicationManagerOT
{
    // only an OT asset's data (type 296, ComputerScanner's OtAssetType) is weighed against a scan: any other stored asset
    // gives way; how an OT asset's data is weighed the repo does not tell
    public bool IsExistingDataMoreImportant(object assetIdNumeric, object existingType) =>
        System.Convert.ToInt32(existingType) == 296 || System.Convert.ToInt32(existingType) == (int)global::PrineMex.Utilities.BaseClasses.AssetTypes.GenericOtDevice ? throw new NotImplementedException() : false;
}
