// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.BL.Echo;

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
        var rows = db.ExecuteDataset(conn, "SELECT TOP 1 RelayKey, AgentKey, Enabled, RequestValidation, RequestOverride, RequestDisable, OverrideAvailable, LastDataSync FROM tblEchoRelayConfig WHERE @ServerName IS NULL OR ServerName = @ServerName",
            db.NewDBParameter("@ServerName", (object)serverName ?? System.DBNull.Value)).Rows;
        if (rows.Count == 0) return null;
        var row = rows[0];
        return new PrineMex.Domain.Echo.EchoRelayConfig
        {
            RelayKey = row["RelayKey"] is System.DBNull ? null : System.Guid.Parse(row["RelayKey"].ToString()),
            AgentKey = row["AgentKey"] is System.DBNull ? null : System.Guid.Parse(row["AgentKey"].ToString()),
            Enabled = System.Convert.ToBoolean(row["Enabled"]),
            RequestValidation = System.Convert.ToBoolean(row["RequestValidation"]),
            RequestOverride = System.Convert.ToBoolean(row["RequestOverride"]),
            RequestDisable = System.Convert.ToBoolean(row["RequestDisable"]),
            OverrideAvailable = System.Convert.ToBoolean(row["OverrideAvailable"]),
            LastDataSync = row["LastDataSync"] is System.DBNull ? null : row["LastDataSync"],
        };
    }
    /// <summary>The installation's relay row, made at the first start: this installation's key (AssetState) as its relay key, off, no agent key until enabled.</summary>
    public void CreateEchoRelayConfig(System.Guid assetState, PrineMex.DL.Infrastructure.AsServer asServer, PrineMex.DL.DatabaseContext context)
    {
        var conn = Microsoft.EntityFrameworkCore.RelationalDatabaseFacadeExtensions.GetDbConnection(context.Database);
        var db = PrineMex.DL.Infrastructure.DB.Instance;
        db.ExecuteNonQuery(conn, "INSERT INTO tblEchoRelayConfig (ServerName, RelayKey) VALUES (@ServerName, @RelayKey)",
            db.NewDBParameter("@ServerName", asServer.ServerName), db.NewDBParameter("@RelayKey", assetState.ToString()));
    }
    public void RequestRelayValidation(Miletra.EF.Toolkit.IDbContext dbContext, bool arg1) => throw new NotImplementedException();
    /// <summary>Saves the relay configuration to its row (by its relay key), as the sync job does after a pull (its LastDataSync).</summary>
    public void UpdateRelayConfig(PrineMex.Domain.Echo.EchoRelayConfig echoRelayConfig, Miletra.EF.Toolkit.IDbContext dbContext)
    {
        var conn = Microsoft.EntityFrameworkCore.RelationalDatabaseFacadeExtensions.GetDbConnection(((Microsoft.EntityFrameworkCore.DbContext)dbContext).Database);
        var db = PrineMex.DL.Infrastructure.DB.Instance;
        db.OpenConn(conn);
        db.ExecuteNonQuery(conn, "UPDATE tblEchoRelayConfig SET AgentKey = @AgentKey, Enabled = @Enabled, RequestValidation = @RequestValidation, RequestOverride = @RequestOverride, " +
            "RequestDisable = @RequestDisable, OverrideAvailable = @OverrideAvailable, LastDataSync = @LastDataSync WHERE RelayKey = @RelayKey",
            db.NewDBParameter("@AgentKey", (object)echoRelayConfig.AgentKey?.ToString() ?? System.DBNull.Value), db.NewDBParameter("@Enabled", echoRelayConfig.Enabled),
            db.NewDBParameter("@RequestValidation", echoRelayConfig.RequestValidation), db.NewDBParameter("@RequestOverride", echoRelayConfig.RequestOverride),
            db.NewDBParameter("@RequestDisable", echoRelayConfig.RequestDisable), db.NewDBParameter("@OverrideAvailable", echoRelayConfig.OverrideAvailable),
            db.NewDBParameter("@LastDataSync", echoRelayConfig.LastDataSync ?? System.DBNull.Value), db.NewDBParameter("@RelayKey", echoRelayConfig.RelayKey?.ToString()));
    }
    public void ExecuteRelayRequests(Miletra.EF.Toolkit.IDbContext context) => throw new NotImplementedException();
    public void Dispose() { }
}

public partial interface IAgentScanQueueManager
{
    int AmountOfScansInQueue { get; }
    global::PrineMex.Utilities.Zipping.AgentQueueItem HandleNewLsPushScanFile(string assetUnique, string uncompressedData, System.DateTime scanDate);
    void HandleNewLsAgentScanFile(byte[] compressedData, System.Guid assetId, PrineMex.LsAgentScanSource lsAgentScanSource, System.DateTime scanDate);
    void QueueItemsFromDisk();
    bool TryDequeue(out global::PrineMex.Utilities.Zipping.AgentQueueItem @agentQueueItem);
}

public partial interface IEchoManager
{
    global::PrineMex.Domain.Echo.EchoAsset LinkLsAgentAsset(global::PrineMex.Domain.Echo.LsScanInfo @echoAssetInfo, int @assetId, global::Miletra.EF.Toolkit.IDbContext @dbContext);
    void SaveLinuxOrMacScan(PrineMex.Domain.Echo.LsScanInfo scanInfo);
    PrineMex.Domain.Mac.RequestVariable FillVariables(System.IO.Stream inputStream, string userHostAddress);
    PrineMex.Domain.Mac.LsAgentConfig GetEchoConfig(System.Guid assetKey, PrineMex.Domain.Mac.OperatingSystemFamily operatingSystem);
    byte[] GetInstallerFile(PrineMex.Domain.Mac.OperatingSystemFamily operatingSystem);
    void UpdateLsAgentAsset(global::PrineMex.Domain.Echo.EchoAsset @lsAgentAsset, global::Miletra.EF.Toolkit.IDbContext @dbContext);
}

public partial interface IPushScanning
{
    void ProcessScanXml(string @scanXml, global::PrineMex.Domain.Echo.LsScanInfo @lsScanInfo, string @lspushXmlFilePath = "");
    void GetScanFallBackFile();
    void ScanFallBack();
}
