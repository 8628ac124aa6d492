// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.IDL.Lec;

public partial interface ICloudConfigurationRepository
{
    global::PrineMex.Utilities.Strings.CloudConfiguration GetCloudConfiguration(Miletra.EF.Toolkit.IDbContext arg0, object thisServer);
    dynamic GetPartialCloudConfiguration(string connectionString, object thisServer);
    void UpdateDigitalLicenseInDatabase(string digitalLicense, PrineMex.DL.DatabaseContext context);
    void UpdateMultipleConfigProperties(object storedConfiguration, System.Collections.Generic.Dictionary<string, object> changedProperties, Miletra.EF.Toolkit.IDbContext arg2);
}

public partial interface IRoleManager
{
    void AddBitlockerPermissions(Miletra.EF.Toolkit.IDbContext arg0);
}

public partial interface IScanningQueueStatusRepository
{
    System.Collections.Generic.IEnumerable<ScanningQueueStatus> GetAllAsNoTracking(Miletra.EF.Toolkit.IDbContext dbContext);
}

public partial class ScanningQueueStatus
{
    public string Target { get; set; }
}

public partial interface ISystemScanQueueRepository
{
    void AddAndSave(PrineMex.DeviceDiscovery.SystemScanQueue arg0, Miletra.EF.Toolkit.IDbContext dbContext);
    void AddRangeAndSave(System.Collections.Generic.List<PrineMex.DeviceDiscovery.SystemScanQueue> newQueueItems, Miletra.EF.Toolkit.IDbContext dbContext);
    System.Collections.Generic.IEnumerable<PrineMex.DeviceDiscovery.SystemScanQueue> GetAllAsNoTracking(Miletra.EF.Toolkit.IDbContext dbContext);
}

public partial interface IWebTabControlRepository
{
    System.Collections.Generic.List<PrineMex.Domain.vCenter.WebTabControl> GetIFrameControls(Miletra.EF.Toolkit.IDbContext arg0);
    void RemoveIFrameControlById(object id, Miletra.EF.Toolkit.IDbContext arg1);
    void UpdateIFrameControl(PrineMex.Domain.vCenter.WebTabControl item2, Miletra.EF.Toolkit.IDbContext arg1);
}

public partial interface IWebTabManager
{
    void AddNonItDevicesPageForAllUsers(Miletra.EF.Toolkit.IDbContext arg0);
}

public partial class SqlRepository : PrineMex.ISqlRepository
{
    // the flags for adding disabled AD users and computers (SADDUSER, SADDCOMP), off like the other flags
    public void AddMissingTSysASServersDisabledADColumns(PrineMex.Utilities.Data.IDB db, System.Data.IDbConnection connection)
    {
        db.ExecuteNonQuery(connection, "ALTER TABLE tsysASServers ADD SADDUSER bit NOT NULL DEFAULT 0");
        db.ExecuteNonQuery(connection, "ALTER TABLE tsysASServers ADD SADDCOMP bit NOT NULL DEFAULT 0");
    }
    public void DeleteEmptyOUUsers(PrineMex.Utilities.Data.IDB db, System.Data.IDbConnection connection) => db.ExecuteNonQuery(connection, "DELETE FROM tblADusers WHERE OU = ''");
    public void DeleteOldPackageExecutions(PrineMex.Utilities.Data.IDB db, System.Data.IDbConnection connection) => throw new NotImplementedException();
    // the installation's cloud links (tsysCloudConfiguration rows)
    public int GetCloudConfigurationCount(PrineMex.DL.Infrastructure.DB instance, System.Data.IDbConnection conn) => System.Convert.ToInt32(instance.ExecuteScalar(conn, "SELECT COUNT(*) FROM tsysCloudConfiguration"));
    // the database's date moved by a number of days, for the WHERE clauses of the cleanup
    public string GetCurrentDateCondition(int days) => "DATEADD(day, " + days + ", " + GetCurrentDateSql + ")";
    public global::PrineMex.Utilities.Strings.InstallationMode GetInstallationMode(PrineMex.Utilities.Data.IDB db, System.Data.IDbConnection connection) =>
        (global::PrineMex.Utilities.Strings.InstallationMode)System.Convert.ToInt32(db.ExecuteScalar(connection, "SELECT InstallationMode FROM tsysconfig"));
    public dynamic GetPackageExecutionIds(PrineMex.Utilities.Data.IDB db, System.Data.IDbConnection connection, string thisServer) => throw new NotImplementedException();
    public dynamic GetPackageScheduleIds(PrineMex.Utilities.Data.IDB db, System.Data.IDbConnection connection, string thisServer) => throw new NotImplementedException();
    // null when tsysASServers has no SADDUSER column
    public object GetSadduserColumn(PrineMex.Utilities.Data.IDB db, System.Data.IDbConnection connection)
    {
        var length = db.ExecuteScalar(connection, "SELECT COL_LENGTH('tsysASServers', 'SADDUSER')");
        return length is DBNull ? null : length;
    }
    public dynamic GetTsysAsServer(PrineMex.Utilities.Data.IDB db, System.Data.IDbConnection connection, string thisServer) =>
        db.ExecuteDataset(connection, "SELECT * FROM tsysASServers WHERE ServerName = @ServerName", db.NewDBParameter("@ServerName", thisServer));
    // this server's registration in tsysASServers (ServerConfigSync): its version, thread counts, domain, user and IP range
    public System.Data.DataTable GetTsysAsServers(PrineMex.DL.Infrastructure.DB db, System.Data.IDbConnection connection) => db.ExecuteDataset(connection, "SELECT * FROM tsysASServers");
    public void InsertAsServer(PrineMex.DL.Infrastructure.DB db, System.Data.IDbConnection connection, string serverName, string version, int computerThreads, int ipScanThreads, int maxDeploymentThreads, bool mailServer, bool isDomain, string currentUser, string currentDomain, string currentDnsDomain, string startRange, string endRange, global::PrineMex.Domain.Enums.AssetRadarMode assetRadar, bool isFirstServer) =>
        db.ExecuteNonQuery(connection, "INSERT INTO tsysASServers (ServerName, Version, ConcurrentThreads, IPScanThreads, MaxDeploymentThreads, Mailserver, IsDomain, CurrentUser, CurrentDomain, CurrentDnsDomain, StartRange, EndRange, IsAssetRadarEnabled, IsFirstServer) VALUES (@ServerName, @Version, @ConcurrentThreads, @IPScanThreads, @MaxDeploymentThreads, @Mailserver, @IsDomain, @CurrentUser, @CurrentDomain, @CurrentDnsDomain, @StartRange, @EndRange, @IsAssetRadarEnabled, @IsFirstServer)",
            db.NewDBParameter("@ServerName", serverName), db.NewDBParameter("@Version", version), db.NewDBParameter("@ConcurrentThreads", computerThreads), db.NewDBParameter("@IPScanThreads", ipScanThreads),
            db.NewDBParameter("@MaxDeploymentThreads", maxDeploymentThreads), db.NewDBParameter("@Mailserver", mailServer), db.NewDBParameter("@IsDomain", isDomain), db.NewDBParameter("@CurrentUser", currentUser),
            db.NewDBParameter("@CurrentDomain", currentDomain), db.NewDBParameter("@CurrentDnsDomain", currentDnsDomain), db.NewDBParameter("@StartRange", startRange), db.NewDBParameter("@EndRange", endRange),
            db.NewDBParameter("@IsAssetRadarEnabled", (int)assetRadar), db.NewDBParameter("@IsFirstServer", isFirstServer));
    public void UpdateAsServer(PrineMex.DL.Infrastructure.DB db, System.Data.IDbConnection connection, string serverName, bool isDomain, string currentUser, string currentDomain, string currentDnsDomain, string startRange, string endRange, string version) =>
        db.ExecuteNonQuery(connection, "UPDATE tsysASServers SET IsDomain = @IsDomain, CurrentUser = @CurrentUser, CurrentDomain = @CurrentDomain, CurrentDnsDomain = @CurrentDnsDomain, StartRange = @StartRange, EndRange = @EndRange, Version = @Version WHERE ServerName = @ServerName",
            db.NewDBParameter("@IsDomain", isDomain), db.NewDBParameter("@CurrentUser", currentUser), db.NewDBParameter("@CurrentDomain", currentDomain), db.NewDBParameter("@CurrentDnsDomain", currentDnsDomain),
            db.NewDBParameter("@StartRange", startRange), db.NewDBParameter("@EndRange", endRange), db.NewDBParameter("@Version", version), db.NewDBParameter("@ServerName", serverName));
    public System.Data.DataTable GetMailServer(PrineMex.DL.Infrastructure.DB db, System.Data.IDbConnection connection) => db.ExecuteDataset(connection, "SELECT servername FROM tsysASServers WHERE Mailserver = 1 ORDER BY servername");
    // one server sends the mail
    public void SetAsMailServer(PrineMex.DL.Infrastructure.DB db, System.Data.IDbConnection connection, string serverName) =>
        db.ExecuteNonQuery(connection, "UPDATE tsysASServers SET Mailserver = CASE WHEN ServerName = @ServerName THEN 1 ELSE 0 END", db.NewDBParameter("@ServerName", serverName));
    public void UpdateAsServersUpdateDate(PrineMex.DL.Infrastructure.DB db, System.Data.IDbConnection connection) => db.ExecuteNonQuery(connection, "UPDATE tsysupdate SET AsServers = GETDATE()");
    // a cleared scan queue: this server's rows of the scans in progress go (ScanProgress puts back those still running), and the
    // console's clear request (tsysASServers.ClearQueue, raised by miletra_DeleteScansFromScanServer) is done
    public void ClearQueueForServer(PrineMex.DL.Infrastructure.DB db, System.Data.IDbConnection connection, string serverName)
    {
        db.ExecuteNonQuery(connection, "DELETE FROM tsysCurrentScans WHERE Scanserver = @ServerName", db.NewDBParameter("@ServerName", serverName));
        db.ExecuteNonQuery(connection, "UPDATE tsysASServers SET ClearQueue = 0 WHERE ServerName = @ServerName", db.NewDBParameter("@ServerName", serverName));
    }
    // a newly registered server gets its own "All domains" LDAP(S) configuration (no Dns, no Netbios) on the default ports
    public void AddDefaultLdapConfiguration(PrineMex.DL.Infrastructure.DB db, System.Data.IDbConnection connection, string serverName)
    {
        db.ExecuteNonQuery(connection, "INSERT INTO tsysLdapConfigurations (LdapPort, LdapsPort) VALUES (@LdapPort, @LdapsPort)", db.NewDBParameter("@LdapPort", 389), db.NewDBParameter("@LdapsPort", 636));
        db.ExecuteNonQuery(connection, "INSERT INTO tsysLdapConfigurationServers (LdapId, ServerName) SELECT MAX(LdapId), @ServerName FROM tsysLdapConfigurations c WHERE Dns IS NULL AND Netbios IS NULL AND NOT EXISTS (SELECT 1 FROM tsysLdapConfigurationServers s WHERE s.LdapId = c.LdapId)",
            db.NewDBParameter("@ServerName", serverName));
    }
    public void UpdateLdapConfigurationUpdateDate(PrineMex.DL.Infrastructure.DB db, System.Data.IDbConnection connection) => db.ExecuteNonQuery(connection, "UPDATE tsysupdate SET LdapConfigurations = GETDATE()");
    public dynamic GetTsysConfigData(PrineMex.Utilities.Data.IDB db, System.Data.IDbConnection connection) => db.ExecuteDataset(connection, "SELECT * FROM tsysconfig");
    public dynamic GetTsysUpdateData(PrineMex.Utilities.Data.IDB db, System.Data.IDbConnection connection) => db.ExecuteDataset(connection, "SELECT * FROM tsysupdate");
    // every asset is in the default group (AssetGroupID 0), as the scanners link each asset they add
    public void InsertMissingDefaultGroups(PrineMex.Utilities.Data.IDB db, System.Data.IDbConnection connection) =>
        db.ExecuteNonQuery(connection, "INSERT INTO tblAssetGroupLink (AssetID, AssetGroupID) SELECT AssetID, 0 FROM tblAssets WHERE AssetID NOT IN (SELECT AssetID FROM tblAssetGroupLink WHERE AssetGroupID = 0)");
    public void InsertMissingTblAssetCustom(PrineMex.Utilities.Data.IDB db, System.Data.IDbConnection connection) => db.ExecuteNonQuery(connection, "INSERT INTO tblAssetCustom (AssetID) SELECT AssetID FROM tblAssets WHERE AssetID NOT IN (SELECT AssetID FROM tblAssetCustom)");
    public void InsertPackageExecutionForPackageSchedule(PrineMex.Utilities.Data.IDB db, System.Data.IDbConnection connection, object arg2, string thisServer) => throw new NotImplementedException();
    // the one row of change dates; no configuration has changed yet
    public void InsertTsysUpdate(PrineMex.Utilities.Data.IDB db, System.Data.IDbConnection connection) => db.ExecuteNonQuery(connection, "INSERT INTO tsysupdate (License) VALUES (NULL)");
    // the web console's built-in admin login (tsysconfig.adminlogin, as the login page reads it)
    public bool IsAdminLoginEnabled(PrineMex.Utilities.Data.IDB db, System.Data.IDbConnection connection) => System.Convert.ToBoolean(db.ExecuteScalar(connection, "SELECT adminlogin FROM tsysconfig"));
    public void RemoveOldCurrentScans(PrineMex.Utilities.Data.IDB db, System.Data.IDbConnection connection, string thisServer) => db.ExecuteNonQuery(connection, "DELETE FROM tsysCurrentScans WHERE Scanserver = @Scanserver", db.NewDBParameter("@Scanserver", thisServer));
    public void TruncateDeviceRecognition(PrineMex.Utilities.Data.IDB db, System.Data.IDbConnection connection) => db.ExecuteNonQuery(connection, "TRUNCATE TABLE tblDeviceRecognition");
    public void TruncateRecognitionQueue(PrineMex.Utilities.Data.IDB db, System.Data.IDbConnection connection) => db.ExecuteNonQuery(connection, "TRUNCATE TABLE tsysRecognitionQueue");
    public void UpdateActionPath(PrineMex.Utilities.Data.IDB db, System.Data.IDbConnection connection, string thisServer) => throw new NotImplementedException();
    public void UpdateDefaultPackageShare(PrineMex.Utilities.Data.IDB db, System.Data.IDbConnection connection, string thisServer) => throw new NotImplementedException();
    public void UpdateInstallationMode(PrineMex.Utilities.Data.IDB db, System.Data.IDbConnection connection, global::PrineMex.Utilities.Strings.InstallationMode newInstallationMode) =>
        db.ExecuteNonQuery(connection, "UPDATE tsysconfig SET InstallationMode = @InstallationMode", db.NewDBParameter("@InstallationMode", (int)newInstallationMode));
    public void UpdatePackageExecution(PrineMex.Utilities.Data.IDB db, System.Data.IDbConnection connection, object arg2, string thisServer) => throw new NotImplementedException();
    public void UpdateServiceOnlyTsysConfig(PrineMex.Utilities.Data.IDB db, System.Data.IDbConnection connection, string thisServer, int arg3, string license) => throw new NotImplementedException();
    public void UpdateTsysConfig(PrineMex.Utilities.Data.IDB db, System.Data.IDbConnection connection, string thisServer, int arg3) => throw new NotImplementedException();
    // stamps the service settings' change time (tsysupdate.ServiceSettings): every scanning server reloads tsysconfig on its next refresh
    public void UpdateTsysConfigUpdateDate(PrineMex.Utilities.Data.IDB db, System.Data.IDbConnection connection) => db.ExecuteNonQuery(connection, "UPDATE tsysupdate SET ServiceSettings = GETDATE()");
    // the status row the web console reads: a server is "up" while ServiceLastPolled is within 90 s of the database time
    public void WriteServiceStatus(PrineMex.Utilities.Data.IDB db, string thisServer, long totalProcessed) =>
        db.ExecuteNonQuery("UPDATE tsysASServers SET ServiceLastPolled=GETDATE() WHERE ServerName=@ServerName", db.NewDBParameter("@ServerName", thisServer));
}

public partial class TsysIPLocationsCache : PrineMex.ISA.ITsysIpLocations
{
    private System.Collections.Generic.List<(int Id, uint Start, uint End)> data = new();
    private System.DateTime? loadedUpdate;
    private bool loaded;

    // tsysIPLocations: the IP range (StartIP..EndIP) of each location, reloaded when its change time differs;
    // rows without an IP range (the 'Undefined' location -1) are not matched
    public void Update(System.Data.IDbConnection conn, System.DateTime? lastChanged)
    {
        if (loaded && lastChanged == loadedUpdate) return;
        using var table = PrineMex.DL.Infrastructure.DB.Instance.ExecuteDataset(conn, "SELECT LocationID, StartIP, EndIP FROM tsysIPLocations ORDER BY LocationID");
        var rows = new System.Collections.Generic.List<(int, uint, uint)>();
        foreach (System.Data.DataRow r in table.Rows)
            if (ToNumber(r["StartIP"]) is uint start && ToNumber(r["EndIP"]) is uint end) rows.Add((System.Convert.ToInt32(r["LocationID"]), start, end));
        data = rows;
        loadedUpdate = lastChanged;
        loaded = true;
    }

    private static uint? ToNumber(object ip) => System.Net.IPAddress.TryParse(System.Convert.ToString(ip), out var address) && address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork
        ? (uint)System.Net.IPAddress.NetworkToHostOrder(System.BitConverter.ToInt32(address.GetAddressBytes(), 0)) : null;
}
