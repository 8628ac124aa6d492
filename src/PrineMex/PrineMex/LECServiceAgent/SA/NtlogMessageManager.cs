using PrineMex.BL;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Wmi;

namespace PrineMex.LECServiceAgent.SA;

/// <summary>The event texts of the Hyper-V and cluster log sections an agent or push scan carries: one tblNtlogMessage row per text,
/// found by its hash as the scan's event log section finds it (SHA-1 of the lower-cased text, the ids kept in the configuration's
/// message table).</summary>
public partial class NtlogMessageManager
{
    private readonly IDB db;
    private readonly IScanConfig scanConfig;

    public NtlogMessageManager(IDB db, IScanConfig scanConfig)
    {
        this.db = db;
        this.scanConfig = scanConfig;
    }

    /// <summary>The MessageID of the text, its row added when new.</summary>
    public object GetOrCreateNtLogMessage(object messageContent)
    {
        var message = messageContent?.ToString() ?? string.Empty;
        var hash = Sha1Hasher.GetSHA1(message.ToLowerInvariant());
        lock (this.scanConfig.LockNTLogMessageTable)
        {
            var messageId = System.Convert.ToInt32(this.scanConfig.NTLogMessageTable[hash]);
            if (messageId != 0) return messageId;
            using var conn = this.db.NewDbConnection();
            this.db.OpenConn(conn);
            messageId = this.db.GetUniqueKey(conn,
                "select messageid from tblntlogmessage where hash = @hash",
                "insert into tblntlogmessage (hash, message) values (@hash, @Message)",
                this.db.NewHashParameter("@hash", hash), this.db.NewDBParameter("@Message", message));
            this.scanConfig.NTLogMessageTable.Add(hash, messageId);
            return messageId;
        }
    }
}
