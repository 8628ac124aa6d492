using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using Miletra.EF.Toolkit;
using PrineMex.BL.MacAddress;
using PrineMex.Domain;
using PrineMex.Utilities.Wmi;

namespace PrineMex.BL.HyperV;

/// <summary>tblHyperVLog: the Hyper-V event log rows read from a host (HyperVHostScannedId, the host's AssetID); the rows of a server
/// are those of hosts it scans.</summary>
public partial class HyperVLogManager
{
    /// <summary>A host's log is read when the asset is a Hyper-V host: the Hyper-V scan keeps virtual machines under it.</summary>
    public bool AssetIsHyperVLogScannable(PrineMex.Domain.Asset asset, PrineMex.DL.DatabaseContext dbContext)
    {
        var (db, conn) = AssetMacAddressManager.Open(dbContext);
        return System.Convert.ToInt32(db.ExecuteScalar(conn, "SELECT COUNT(*) FROM tblHyperVGuest WHERE AssetID = @AssetID",
            db.NewDBParameter("@AssetID", asset.Id))) > 0;
    }

    /// <summary>The Hyper-V log section of an agent or push scan: a row per event under the host, its text's tblNtlogMessage row
    /// (NtlogMessage, as the scan's reading set it), stamped with the section's scan date.</summary>
    public void SaveHyperVLogsOfAsset(PrineMex.Domain.HyperV.HyperVLogScanResult hyperVLogs, object assetIdNumeric, System.DateTime startDate, IDbContext dbContext)
    {
        var (db, conn) = AssetMacAddressManager.Open(dbContext);
        foreach (var log in hyperVLogs.Logs)
        {
            db.ExecuteNonQuery(conn, "INSERT INTO tblHyperVLog (HyperVHostScannedId, EventMessageId, TimeGenerated) VALUES (@AssetID, @MessageID, @Date)",
                db.NewDBParameter("@AssetID", assetIdNumeric), db.NewDBParameter("@MessageID", log.NtlogMessage), db.NewDBParameter("@Date", startDate));
        }
    }

    /// <summary>The Windows scan's Hyper-V log section (behind its licence check): the events the host's Hyper-V components logged
    /// (Win32_NTLogEvent of the sources named Microsoft-Windows-Hyper-V…) since the latest row kept for it, read over WMI at its address,
    /// a row each with its text's tblNtlogMessage row. A host WMI does not reach with the credentials keeps its rows; the error is logged.</summary>
    public void ScanHyperVLogs(List<SystemCredential> credentials, Asset asset, DateTime databaseDateTime, PrineMex.DL.DatabaseContext dbContext)
    {
        var (db, conn) = AssetMacAddressManager.Open(dbContext);
        var last = db.ExecuteScalar(conn, "SELECT MAX(TimeGenerated) FROM tblHyperVLog WHERE HyperVHostScannedId = @AssetID", db.NewDBParameter("@AssetID", asset.Id));
        List<WmiResultDictionary> events;
        try
        {
            events = ReadEvents(asset.IPAddress, credentials, "Microsoft-Windows-Hyper-V%", last as DateTime?);
        }
        catch (Exception e)
        {
            PrineMex.Logging.Logger.Error("Hyper-V log scan of " + asset.AssetName + " (" + asset.IPAddress + ") failed", e);
            return;
        }
        foreach (var row in events)
        {
            SaveEvent(db, conn, "INSERT INTO tblHyperVLog (HyperVHostScannedId, EventMessageId, Logfile, Eventtype, Eventcode, Sourcename, TimeGenerated) " +
                                "VALUES (@Scanned, @MessageID, @Logfile, @Eventtype, @Eventcode, @Sourcename, @Date)", asset.Id, row, databaseDateTime);
        }
    }

    /// <summary>The events of the sources (a WQL LIKE pattern) a Windows computer logged after the given time, as the event log section
    /// reads them (Win32_NTLogEvent).</summary>
    internal static List<WmiResultDictionary> ReadEvents(string address, List<SystemCredential> credentials, string sources, DateTime? after) =>
        Query(address, credentials, "SELECT Eventcode, Eventtype, Logfile, Message, Sourcename, TimeGenerated FROM Win32_NTLogEvent WHERE Sourcename LIKE '" + sources + "'" +
                                    (after == null ? "" : " AND TimeGenerated > '" + ManagementDateTimeConverter.ToDmtfDateTime(after.Value) + "'"));

    /// <summary>A WQL query on root\cimv2 of the computer at the address, with the first credential it accepts (none: the service's own account).</summary>
    internal static List<WmiResultDictionary> Query(string address, List<SystemCredential> credentials, string query)
    {
        var logins = credentials is { Count: > 0 } ? credentials : [null];
        for (var i = 0; ; i++)
        {
            var options = new ConnectionOptions();
            if (logins[i] != null)
            {
                options.Username = logins[i].Username;
                options.Password = logins[i].Password;
            }
            try
            {
                var scope = new ManagementScope($@"\\{address}\root\cimv2", options);
                scope.Connect();
                return WmiUtils.GetForwardOnlyObjectCollection(query, scope);
            }
            catch (UnauthorizedAccessException) when (i < logins.Count - 1)
            {
            }
        }
    }

    /// <summary>Adds an event's row (the insert names the scanned node or host @Scanned); its text's tblNtlogMessage row as the agent's
    /// log sections find or add it.</summary>
    internal static void SaveEvent(PrineMex.DL.Infrastructure.DB db, System.Data.IDbConnection conn, string insert, object scanned, WmiResultDictionary row, DateTime databaseDateTime)
    {
        object Value(string name) => row.TryGetValue(name, out var value) ? value : null;
        var messageId = PrineMex.DiContainer.GetInstance<PrineMex.IBL.DriverScanning.INtlogMessageManager>().GetOrCreateNtLogMessage(Value("Message"));
        var generated = Value("TimeGenerated") is string time ? ManagementDateTimeConverter.ToDateTime(time) : databaseDateTime;
        db.ExecuteNonQuery(conn, insert, db.NewDBParameter("@Scanned", scanned), db.NewDBParameter("@MessageID", messageId), db.NewDBParameter("@Logfile", Value("Logfile")),
            db.NewDBParameter("@Eventtype", Value("Eventtype")), db.NewDBParameter("@Eventcode", Value("Eventcode")), db.NewDBParameter("@Sourcename", Value("Sourcename")),
            db.NewDBParameter("@Date", generated));
    }

    private const string OfServer = "DELETE l FROM tblHyperVLog l JOIN tblAssets a ON a.AssetID = l.HyperVHostScannedId WHERE a.Scanserver = @Server";

    public void RemoveOlderThanAndSave(int days, object thisServer, IDbContext dbContext)
    {
        var (db, conn) = AssetMacAddressManager.Open(dbContext);
        db.ExecuteNonQuery(conn, OfServer + " AND l.TimeGenerated < DATE_SUB(NOW(), INTERVAL @Days DAY)",
            db.NewDBParameter("@Server", thisServer), db.NewDBParameter("@Days", days));
    }

    public void RemoveAllAndSave(object thisServer, IDbContext dbContext)
    {
        var (db, conn) = AssetMacAddressManager.Open(dbContext);
        db.ExecuteNonQuery(conn, OfServer, db.NewDBParameter("@Server", thisServer));
    }

    /// <summary>The rows read from the given hosts (their event texts go with the cleanup's purge of unused tblNtlogMessage rows).</summary>
    public void RemoveAndCleanupHyperVLogForAssetIds(List<int> assetIds, IDbContext dbContext)
    {
        if (assetIds.Count == 0) return;
        var (db, conn) = AssetMacAddressManager.Open(dbContext);
        db.ExecuteNonQuery(conn, "DELETE FROM tblHyperVLog WHERE HyperVHostScannedId IN (" + string.Join(",", assetIds.Select((_, i) => "@Id" + i)) + ")",
            assetIds.Select((id, i) => db.NewDBParameter("@Id" + i, id)).ToArray());
    }

    /// <summary>The rows read from the guest asset of the Hyper-V guest (a guest can be a host itself).</summary>
    public void CleanupHyperVLogForHyperVGuestId(int value, IDbContext dbContext)
    {
        var (db, conn) = AssetMacAddressManager.Open(dbContext);
        db.ExecuteNonQuery(conn, "DELETE l FROM tblHyperVLog l JOIN tblHyperVGuest g ON g.GuestAssetId = l.HyperVHostScannedId WHERE g.HyperVGuestID = @Id",
            db.NewDBParameter("@Id", value));
    }
}
