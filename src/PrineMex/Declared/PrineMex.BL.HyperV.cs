// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.BL.HyperV;

public partial class HyperVGuestManager : PrineMex.IBL.HyperV.IHyperVGuestManager
{
}

public partial class HyperVLogManager : PrineMex.IBL.HyperV.IHyperVLogManager
{
    public bool AssetIsHyperVLogScannable(PrineMex.Domain.Asset asset, PrineMex.DL.DatabaseContext dbContext) => throw new NotImplementedException();
    public void SaveHyperVLogsOfAsset(PrineMex.Domain.HyperV.HyperVLogScanResult hyperVLogs, object assetIdNumeric, System.DateTime startDate, Miletra.EF.Toolkit.IDbContext dbContext) => throw new NotImplementedException();
}
