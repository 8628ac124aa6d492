// Declared for the callers in 128_PrineMex (repositories DiContainer registers by scanning for IRepository); bodies not yet written throw NotImplementedException.
namespace PrineMex.DL.Repositories;

public partial class ChromeOsScanningTargetRepository : PrineMex.Domain.Scanning.IChromeOsScanningTargetRepository, Miletra.EF.Toolkit.IRepository
{
    void PrineMex.Domain.Scanning.IChromeOsScanningTargetRepository.UpdateAndSave(object @arg0, Miletra.EF.Toolkit.IDbContext @context) => throw new NotImplementedException();
}

public partial class AssetChangeLogRepository : PrineMex.IDL.AssetChangeLog.IAssetChangeLogRepository, Miletra.EF.Toolkit.IRepository
{
    bool PrineMex.IDL.AssetChangeLog.IAssetChangeLogRepository.HasOldChangeLogs(Miletra.EF.Toolkit.IDbContext @context, object @sinceDate) => throw new NotImplementedException();
    void PrineMex.IDL.AssetChangeLog.IAssetChangeLogRepository.RemoveAllLogsOlderThan(Miletra.EF.Toolkit.IDbContext @context, object @sinceDate, PrineMex.Logging.LogSection @cLEANUP) => throw new NotImplementedException();
}

public partial class AssetStateRepository : PrineMex.IDL.AzureAd.IAssetStateRepository, Miletra.EF.Toolkit.IRepository
{
}

public partial class PerformanceCounterTargetRepository : PrineMex.IDL.AzureAd.IPerformanceCounterTargetRepository, Miletra.EF.Toolkit.IRepository
{
}

public partial class SystemInitialNetworkInterfaceRepository : PrineMex.IDL.AzureAd.ISystemInitialNetworkInterfaceRepository, Miletra.EF.Toolkit.IRepository
{
}

public partial class CleanupConfigurationRepository : PrineMex.IDL.Configuration.ICleanupConfigurationRepository, Miletra.EF.Toolkit.IRepository
{
}

public partial class LdapConfigurationRepository : PrineMex.IDL.Configuration.ILdapConfigurationRepository, Miletra.EF.Toolkit.IRepository
{
}

public partial class SystemUpdateRepository : PrineMex.IDL.ISystemUpdateRepository, Miletra.EF.Toolkit.IRepository
{
    void PrineMex.IDL.ISystemUpdateRepository.UpdateCacheItems(Miletra.EF.Toolkit.IDbContext @arg0, object @cloudConfiguration) => throw new NotImplementedException();
    void PrineMex.IDL.ISystemUpdateRepository.UpdateCacheItemsWithOffset(Miletra.EF.Toolkit.IDbContext @dbContext, int @arg1, object @licenseChange) => throw new NotImplementedException();
}

public partial class LinuxSystemRepository : PrineMex.IDL.Linux.ILinuxSystemRepository, Miletra.EF.Toolkit.IRepository
{
    void PrineMex.IDL.Linux.ILinuxSystemRepository.AddOrUpdateAndSave(PrineMex.Domain.Mac.LinuxSystem @linuxSystem, Miletra.EF.Toolkit.IDbContext @dbContext) => throw new NotImplementedException();
    void PrineMex.IDL.Linux.ILinuxSystemRepository.DeleteByAssetId(int @assetId, Miletra.EF.Toolkit.IDbContext @context) => throw new NotImplementedException();
    bool PrineMex.IDL.Linux.ILinuxSystemRepository.Any(System.Linq.Expressions.Expression<System.Func<PrineMex.Domain.Mac.LinuxSystem, bool>> @arg0) => throw new NotImplementedException();
    PrineMex.Domain.Mac.LinuxSystem PrineMex.IDL.Linux.ILinuxSystemRepository.FirstOrDefault(System.Linq.Expressions.Expression<System.Func<PrineMex.Domain.Mac.LinuxSystem, bool>> @arg0, Miletra.EF.Toolkit.IDbContext @arg1) => throw new NotImplementedException();
}

public partial class DeviceFingerPrintRepository : PrineMex.IDL.Mac.IDeviceFingerPrintRepository, Miletra.EF.Toolkit.IRepository
{
    int PrineMex.IDL.Mac.IDeviceFingerPrintRepository.RemoveOldHua(Miletra.EF.Toolkit.IDbContext @dbContext) => throw new NotImplementedException();
    int PrineMex.IDL.Recognition.ICanRemoveOldAndUnlinked.RemoveOldAndUnlinked(System.DateTime @arg0, Miletra.EF.Toolkit.IDbContext @context) => throw new NotImplementedException();
}

public partial class MacOsInfoRepository : PrineMex.IDL.Mac.IMacOsInfoRepository, Miletra.EF.Toolkit.IRepository
{
    void PrineMex.IDL.Mac.IMacOsInfoRepository.AddOrUpdateAndSave(PrineMex.Domain.Mac.MacOsInfo @macOsInfo, Miletra.EF.Toolkit.IDbContext @dbContext) => throw new NotImplementedException();
    void PrineMex.IDL.Mac.IMacOsInfoRepository.DeleteByAssetId(int @assetId, Miletra.EF.Toolkit.IDbContext @context) => throw new NotImplementedException();
    bool PrineMex.IDL.Mac.IMacOsInfoRepository.Any(System.Linq.Expressions.Expression<System.Func<PrineMex.Domain.Mac.MacOsInfo, bool>> @arg0) => throw new NotImplementedException();
    PrineMex.Domain.Mac.MacOsInfo PrineMex.IDL.Mac.IMacOsInfoRepository.FirstOrDefault(System.Linq.Expressions.Expression<System.Func<PrineMex.Domain.Mac.MacOsInfo, bool>> @arg0, Miletra.EF.Toolkit.IDbContext @arg1) => throw new NotImplementedException();
}

public partial class PerformanceCountersScanRepository : PrineMex.IDL.PerformanceCounters.IPerformanceCountersScanRepository, Miletra.EF.Toolkit.IRepository
{
    object PrineMex.IDL.PerformanceCounters.IPerformanceCountersScanRepository.GetLastScanDateTimes(System.Collections.Generic.List<int> @assetIds, PrineMex.Utilities.Data.IDB @database, System.Data.IDbConnection @dbConnection) => throw new NotImplementedException();
}

public partial class PerformanceCounterTargetScanRepository : PrineMex.IDL.PerformanceCounters.IPerformanceCounterTargetScanRepository, Miletra.EF.Toolkit.IRepository
{
    void PrineMex.IDL.PerformanceCounters.IPerformanceCounterTargetScanRepository.AddOrUpdateAndSave(PrineMex.IDL.PerformanceCounters.PerformanceCounterTargetScan @performanceCounterTargetScan, Miletra.EF.Toolkit.IDbContext @dbContext) => throw new NotImplementedException();
}

public partial class DeviceRecognitionRepository : PrineMex.IDL.Recognition.IDeviceRecognitionRepository, Miletra.EF.Toolkit.IRepository
{
    System.Collections.Generic.IList<PrineMex.IDL.Recognition.DeviceRecognition> PrineMex.IDL.Recognition.IDeviceRecognitionRepository.FindByMacAddresses(object @arg0, Miletra.EF.Toolkit.IDbContext @context) => throw new NotImplementedException();
    int PrineMex.IDL.Recognition.ICanRemoveOldAndUnlinked.RemoveOldAndUnlinked(System.DateTime @arg0, Miletra.EF.Toolkit.IDbContext @context) => throw new NotImplementedException();
}

public partial class SystemRecognitionQueueRepository : PrineMex.IDL.Recognition.ISystemRecognitionQueueRepository, Miletra.EF.Toolkit.IRepository
{
    int PrineMex.IDL.Recognition.ICanRemoveOldAndUnlinked.RemoveOldAndUnlinked(System.DateTime @arg0, Miletra.EF.Toolkit.IDbContext @context) => throw new NotImplementedException();
}

public partial class AwsScanningRegionRepository : PrineMex.IDL.Scanning.IAwsScanningRegionRepository, Miletra.EF.Toolkit.IRepository
{
}

public partial class AzureAdScanningTargetRepository : PrineMex.IDL.Scanning.IAzureAdScanningTargetRepository, Miletra.EF.Toolkit.IRepository
{
}

public partial class AzureScanningTargetRepository : PrineMex.IDL.Scanning.IAzureScanningTargetRepository, Miletra.EF.Toolkit.IRepository
{
}

public partial class IntuneScanningTargetRepository : PrineMex.IDL.Scanning.IIntuneScanningTargetRepository, Miletra.EF.Toolkit.IRepository
{
}

public partial class IntuneV2ScanningTargetRepository : PrineMex.IDL.Scanning.IIntuneV2ScanningTargetRepository, Miletra.EF.Toolkit.IRepository
{
}

public partial class Office365ScanningTargetRepository : PrineMex.IDL.Scanning.IOffice365ScanningTargetRepository, Miletra.EF.Toolkit.IRepository
{
}

public partial class Office365V2ScanningTargetRepository : PrineMex.IDL.Scanning.IOffice365V2ScanningTargetRepository, Miletra.EF.Toolkit.IRepository
{
}

public partial class SccmScanningTargetRepository : PrineMex.IDL.Scanning.ISccmScanningTargetRepository, Miletra.EF.Toolkit.IRepository
{
}

public partial class VMwareWorkspaceOneUemScanningTargetRepository : PrineMex.IDL.ScanningTargets.IVMwareWorkspaceOneUemScanningTargetRepository, Miletra.EF.Toolkit.IRepository
{
    void PrineMex.IDL.ScanningTargets.IVMwareWorkspaceOneUemScanningTargetRepository.UpdateAndSave(PrineMex.Domain.ScanningTargets.VMwareWorkspaceOneUemScanningTarget @handleTarget, Miletra.EF.Toolkit.IDbContext @context) => throw new NotImplementedException();
}

