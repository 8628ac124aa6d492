// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.BL.Echo;

public partial class EchoGroupManager : PrineMex.IBL.Echo.IEchoGroupManager
{
    public void CreateDefaultEchoGroup(PrineMex.DL.Infrastructure.AsServer asServer, PrineMex.DL.DatabaseContext context) => throw new NotImplementedException();
    public bool GetIsExclusive(string empty, object ipAddress, string empty2, Miletra.EF.Toolkit.IDbContext ctx) => throw new NotImplementedException();
    public bool IsExclusiveToLsAgent(string assetUniqe, string ipAddress, string source, Miletra.EF.Toolkit.IDbContext ctx, out dynamic agentName, out dynamic agentId) => throw new NotImplementedException();
    public bool IsPerformanceScanningNotAllowed(object assetUnique, object ipAddress, object mac, Miletra.EF.Toolkit.IDbContext dbContext) => throw new NotImplementedException();
    public bool IsUpdateScanserverEnabled(object echoGroupID, Miletra.EF.Toolkit.IDbContext dbContext) => throw new NotImplementedException();
}

public partial class EchoRelayConfigManagerFactory : PrineMex.IBL.Echo.IEchoRelayConfigManagerFactory
{
    public dynamic Create(object thisServer, object credentialEncryption) => throw new NotImplementedException();
}

public partial interface IAgentScanQueueManager
{
    int AmountOfScansInQueue { get; }
    void QueueItemsFromDisk();
    bool TryDequeue(out global::PrineMex.Utilities.Zipping.AgentQueueItem @agentQueueItem);
}

public partial interface IEchoManager
{
    global::PrineMex.Domain.Echo.EchoAsset LinkLsAgentAsset(global::PrineMex.Domain.Echo.LsScanInfo @echoAssetInfo, int @assetId, global::Miletra.EF.Toolkit.IDbContext @dbContext);
    void SaveLinuxOrMacScan(PrineMex.Domain.Echo.LsScanInfo scanInfo);
    void UpdateLsAgentAsset(global::PrineMex.Domain.Echo.EchoAsset @lsAgentAsset, global::Miletra.EF.Toolkit.IDbContext @dbContext);
}

public partial interface IPushScanning
{
    void ProcessScanXml(string @scanXml, global::PrineMex.Domain.Echo.LsScanInfo @lsScanInfo, string @lspushXmlFilePath = "");
}
