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
    public dynamic Create(object thisServer, object credentialEncryption) => new EchoRelayConfigManager();
}

public partial class EchoRelayConfigManager : PrineMex.IBL.Echo.IEchoRelayConfigManager
{
    /// <summary>The installation's relay configuration (tblEchoRelayConfig); with a server name only when that server is the relay; null when none.</summary>
    public PrineMex.Domain.Echo.EchoRelayConfig GetEchoRelayConfig(Miletra.EF.Toolkit.IDbContext context, string serverName)
    {
        var conn = Microsoft.EntityFrameworkCore.RelationalDatabaseFacadeExtensions.GetDbConnection(((Microsoft.EntityFrameworkCore.DbContext)context).Database);
        var db = PrineMex.DL.Infrastructure.DB.Instance;
        var rows = db.ExecuteDataset(conn, "SELECT TOP 1 RelayKey, Enabled, RequestValidation, RequestOverride, RequestDisable, OverrideAvailable, LastDataSync FROM tblEchoRelayConfig WHERE @ServerName IS NULL OR ServerName = @ServerName",
            db.NewDBParameter("@ServerName", (object)serverName ?? System.DBNull.Value)).Rows;
        if (rows.Count == 0) return null;
        var row = rows[0];
        return new PrineMex.Domain.Echo.EchoRelayConfig
        {
            RelayKey = row["RelayKey"] is System.DBNull ? null : System.Guid.Parse(row["RelayKey"].ToString()),
            Enabled = System.Convert.ToBoolean(row["Enabled"]),
            RequestValidation = System.Convert.ToBoolean(row["RequestValidation"]),
            RequestOverride = System.Convert.ToBoolean(row["RequestOverride"]),
            RequestDisable = System.Convert.ToBoolean(row["RequestDisable"]),
            OverrideAvailable = System.Convert.ToBoolean(row["OverrideAvailable"]),
            LastDataSync = row["LastDataSync"] is System.DBNull ? null : row["LastDataSync"],
        };
    }
    public void CreateEchoRelayConfig(System.Guid assetState, PrineMex.DL.Infrastructure.AsServer asServer, PrineMex.DL.DatabaseContext context) => throw new NotImplementedException();
    public void RequestRelayValidation(Miletra.EF.Toolkit.IDbContext dbContext, bool arg1) => throw new NotImplementedException();
    public void UpdateRelayConfig(PrineMex.Domain.Echo.EchoRelayConfig echoRelayConfig, Miletra.EF.Toolkit.IDbContext dbContext) => throw new NotImplementedException();
    public void ExecuteRelayRequests(Miletra.EF.Toolkit.IDbContext context) => throw new NotImplementedException();
    public void Dispose() { }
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
