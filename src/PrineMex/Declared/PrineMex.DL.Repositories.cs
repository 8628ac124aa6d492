// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
// DiContainer registers every IRepository class of this assembly under its interfaces.
namespace PrineMex.DL.Repositories;

public partial class SystemUpdateRepository : Miletra.EF.Toolkit.IRepository, global::PrineMex.IDL.ISystemUpdateRepository
{
    public void UpdateCacheItems(Miletra.EF.Toolkit.IDbContext arg0, object cloudConfiguration) => throw new NotImplementedException();
    public void UpdateCacheItemsWithOffset(Miletra.EF.Toolkit.IDbContext dbContext, int arg1, object licenseChange) => throw new NotImplementedException();
}

public partial class SystemConfigRepository : Miletra.EF.Toolkit.IRepository, global::PrineMex.IDL.ISystemConfigRepository
{
    public dynamic GetConfig(Miletra.EF.Toolkit.IDbContext dbContext) => throw new NotImplementedException();
    public void SetBlockInOnPrem(int value, PrineMex.DL.DatabaseContext dbContext) => throw new NotImplementedException();
    public void SetInstallStatus(object arg0, Miletra.EF.Toolkit.IDbContext dbContext) => throw new NotImplementedException();
    public void UpdateAndSave(object config, Miletra.EF.Toolkit.IDbContext dbContext) => throw new NotImplementedException();
}

public partial class InvalidWarrantySerialRepository : Miletra.EF.Toolkit.IRepository, global::PrineMex.IDL.Warranty.IInvalidWarrantySerialRepository
{
    public void AddAndSave(PrineMex.Domain.Warranty.InvalidWarrantySerial arg0, Miletra.EF.Toolkit.IDbContext context) => throw new NotImplementedException();
    public void UpdateAndSave(PrineMex.Domain.Warranty.InvalidWarrantySerial invalidWarrantySerial, Miletra.EF.Toolkit.IDbContext context) => throw new NotImplementedException();
}

public partial class ChromeOsScanningTargetRepository : Miletra.EF.Toolkit.IRepository, global::PrineMex.Domain.Scanning.IChromeOsScanningTargetRepository
{
    public void UpdateAndSave(object arg0, Miletra.EF.Toolkit.IDbContext context) => throw new NotImplementedException();
}

public partial class AsServerRepository : Miletra.EF.Toolkit.IRepository, global::PrineMex.IBL.Recognition.IAsServerRepository
{
    public System.Collections.Generic.List<global::PrineMex.DL.Infrastructure.AsServer> FindBy(System.Linq.Expressions.Expression<System.Func<global::PrineMex.DL.Infrastructure.AsServer, bool>> arg0, Miletra.EF.Toolkit.IDbContext dbContext) => throw new NotImplementedException();
    public global::PrineMex.DL.Infrastructure.AsServer GetAsServerByServerName(object thisServer, Miletra.EF.Toolkit.IDbContext context) => throw new NotImplementedException();
    public bool HasAnyServerAssetRecognitionEnabled(Miletra.EF.Toolkit.IDbContext context) => throw new NotImplementedException();
    public void UpdateAndSave(global::PrineMex.DL.Infrastructure.AsServer server, Miletra.EF.Toolkit.IDbContext dbContext) => throw new NotImplementedException();
    public void UpdateMultipleConfigProperties(object asServerByServerName, System.Collections.Generic.Dictionary<string, object> arg1, Miletra.EF.Toolkit.IDbContext context) => throw new NotImplementedException();
}

public partial class EchoAssetRepository : Miletra.EF.Toolkit.IRepository, global::PrineMex.IDL.Echo.IEchoAssetRepository
{
    public global::PrineMex.Domain.Echo.EchoAsset AddAndSave(object lsAgentAsset, Miletra.EF.Toolkit.IDbContext dbContext) => throw new NotImplementedException();
    public global::PrineMex.Domain.Echo.EchoAsset FindByAssetId(int assetId, Miletra.EF.Toolkit.IDbContext dbContext) => throw new NotImplementedException();
    public dynamic FindById(System.Guid assetKey, Miletra.EF.Toolkit.IDbContext dbContext) => throw new NotImplementedException();
    public void RemoveAndSave(object existingEchoAsset, Miletra.EF.Toolkit.IDbContext dbContext) => throw new NotImplementedException();
    public void RemoveById(System.Guid echoAssetId, Miletra.EF.Toolkit.IDbContext dbContext) => throw new NotImplementedException();
    public global::PrineMex.Domain.Echo.EchoAsset UpdateAndSave(object existingEchoAsset, Miletra.EF.Toolkit.IDbContext dbContext) => throw new NotImplementedException();
}

public partial class FeatureRepository : Miletra.EF.Toolkit.IRepository, global::PrineMex.IDL.Features.IFeatureRepository
{
    public dynamic GetByAssetIdAndFeatureName(object assetIdNumeric, string arg1, object context) => throw new NotImplementedException();
}

public partial class DeviceFingerPrintRepository : Miletra.EF.Toolkit.IRepository, global::PrineMex.IDL.Mac.IDeviceFingerPrintRepository
{
    public int RemoveOldHua(Miletra.EF.Toolkit.IDbContext dbContext) => throw new NotImplementedException();
    public int RemoveOldAndUnlinked(System.DateTime arg0, Miletra.EF.Toolkit.IDbContext context) => throw new NotImplementedException();
}

public partial class AwsScanningRegionRepository : Miletra.EF.Toolkit.IRepository, global::PrineMex.IDL.Scanning.IAwsScanningRegionRepository
{
}

public partial class AzureScanningTargetRepository : Miletra.EF.Toolkit.IRepository, global::PrineMex.IDL.Scanning.IAzureScanningTargetRepository
{
}

public partial class VMwareWorkspaceOneUemScanningTargetRepository : Miletra.EF.Toolkit.IRepository, global::PrineMex.IDL.ScanningTargets.IVMwareWorkspaceOneUemScanningTargetRepository
{
    public void UpdateAndSave(PrineMex.Domain.ScanningTargets.VMwareWorkspaceOneUemScanningTarget handleTarget, Miletra.EF.Toolkit.IDbContext context) => throw new NotImplementedException();
}

public partial class FileVersionRepository : Miletra.EF.Toolkit.IRepository, global::PrineMex.Utilities.Wmi.IFileVersionRepository
{
    public void AddAndSave(PrineMex.Utilities.Wmi.FileVersion entry, Miletra.EF.Toolkit.IDbContext dbContext) => throw new NotImplementedException();
    public System.Collections.Generic.ICollection<PrineMex.Utilities.Wmi.FileVersion> FindByAsNoTracking(System.Linq.Expressions.Expression<System.Func<PrineMex.Utilities.Wmi.FileVersion, bool>> predicate, Miletra.EF.Toolkit.IDbContext dbContext) => throw new NotImplementedException();
    public void RemoveAndSave(PrineMex.Utilities.Wmi.FileVersion version, Miletra.EF.Toolkit.IDbContext dbContext) => throw new NotImplementedException();
    public void UpdateAndSave(PrineMex.Utilities.Wmi.FileVersion entry, Miletra.EF.Toolkit.IDbContext dbContext) => throw new NotImplementedException();
}

public partial class AssetMacAddressRepository : Miletra.EF.Toolkit.IRepository, global::PrineMex.IBL.Echo.IAssetMacAddressRepository
{
    public void MarkLastSeenByScanType(object arg0, object windows, bool arg2, PrineMex.DL.DatabaseContext databaseContext) => throw new NotImplementedException();
}
