using System.Data;
using System.Management;
using PrineMex.Domain.Scanning;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Wmi;

namespace PrineMex;

public sealed partial class EventLogScanning
{
    /// <summary>
    /// The events the WMI query (Win32_NTLogEvent since the last scanned event) returns into tblNtlog, skipping the ignored
    /// sources/codes; each event's text by its hash in tblNtlogMessage and its source in tblNtlogSource (added when new). The
    /// newest event becomes the asset's last scanned event; the section's last scan is stamped even when the query fails.
    /// </summary>
    public void GetEventLog(string queryString, ScanningAsset scanningAsset, string section, IDbConnection sqlcon)
    {
        var start = _dateTimeService.GetDatabaseDateTime();
        DateTime? newest = null;
        try
        {
            using var mgmtHelper = new ManagementObjectDisposer();
            foreach (var entry in mgmtHelper.Get(queryString, scanningAsset.WmiInfo.OmsWMI, ManagementObjectDisposer.DefaultEnumerationSettings).OfType<ManagementBaseObject>())
            {
                var eventCode = Convert.ToInt32(entry["Eventcode"] ?? 0);
                var source = entry["Sourcename"]?.ToString() ?? string.Empty;
                if (IgnoreEvent(eventCode, source))
                {
                    continue;
                }
                var message = entry["Message"]?.ToString() ?? string.Empty;
                message = message.Length > 3900 ? message.Substring(0, 3900) : message;
                var hash = Sha1Hasher.GetSHA1(message.ToLowerInvariant());
                var messageId = _db.ExecuteScalar(sqlcon, "SELECT MessageID FROM tblNtlogMessage WHERE Hash = @Hash", _db.NewHashParameter("@Hash", hash));
                if (messageId == null || messageId == DBNull.Value)
                {
                    var id = 0;
                    _db.ExecuteInsert(sqlcon, "INSERT INTO tblNtlogMessage (Hash, Message) VALUES (@Hash, @Message)", ref id, _db.NewHashParameter("@Hash", hash), _db.NewDBParameter("@Message", message));
                    messageId = id;
                }
                var sourceId = _db.GetUniqueKey(sqlcon, "tblNtlogSource", "SourcenameID", _db.NewDBParameter("@Sourcename", source));
                var generated = EventLogToDateTime(entry["TimeGenerated"]?.ToString(), scanningAsset.IsVistaOrLater, scanningAsset.Bias);
                _db.ExecuteNonQuery(sqlcon, "INSERT INTO tblNtlog (AssetID, Logfile, Eventtype, Eventcode, Sourcename, Message, User, TimeGenerated, MessageID, SourcenameID) " +
                    "VALUES (@AssetID, @Logfile, @Eventtype, @Eventcode, @Sourcename, @Message, @User, @TimeGenerated, @MessageID, @SourcenameID)",
                    _db.NewDBParameter("@AssetID", scanningAsset.AssetIdNumeric), _db.NewDBParameter("@Logfile", entry["Logfile"]?.ToString() ?? string.Empty),
                    _db.NewDBParameter("@Eventtype", Convert.ToInt32(entry["Eventtype"] ?? 1)), _db.NewDBParameter("@Eventcode", eventCode),
                    _db.NewDBParameter("@Sourcename", source), _db.NewDBParameter("@Message", message), _db.NewDBParameter("@User", entry["User"]?.ToString() ?? string.Empty),
                    _db.NewDBParameter("@TimeGenerated", generated), _db.NewDBParameter("@MessageID", messageId), _db.NewDBParameter("@SourcenameID", sourceId));
                if (newest == null || generated > newest)
                {
                    newest = generated;
                }
            }
            if (newest.HasValue)
            {
                _scanConfig.SetLastScannedEvent(scanningAsset.AssetIdNumeric, newest.Value);
            }
        }
        catch (Exception ex)
        {
            _scanningCore.HandleConnectionError(ex, scanningAsset, section, sqlcon);
        }
        scanningAsset.UpdateLastScan(section, start, sqlcon, _db);
    }
}
