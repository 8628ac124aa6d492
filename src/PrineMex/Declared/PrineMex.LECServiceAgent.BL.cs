// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.LECServiceAgent.BL;

// htblagents: each helpdesk agent's mail options (web console user settings, "Agent options"), as stored (nothing in the service reads them yet)
public partial class HtblAgentOptionsCache() : PrineMex.Domain.Helper.TsysRowsCache<System.Data.DataRow>(
    "SELECT agentid, emailoncreation, emailonassigned, emailonstatechange, emailonteamchange, emailonmyupdate, emailonagentupdate, emailonclientupdate FROM htblagents", r => r)
{
}

// htblemailaccounts: the helpdesk mailboxes, as stored (nothing in the service reads their columns yet)
public partial class HtblEmailAccountsCache : PrineMex.Domain.Helper.TsysRowsCache<System.Data.DataRow>
{
    public HtblEmailAccountsCache(PrineMex.Config.ScanConfiguration arg0, PrineMex.DL.Infrastructure.DB instance) : base("SELECT * FROM htblemailaccounts", r => r) { }
}

// htblemailfilters: the regular expressions of incoming helpdesk mails to ignore (type 1 subject, 2 attachment, 3 content, 4 sender), as stored (nothing in the service reads them yet)
public partial class HtblEmailFiltersCache() : PrineMex.Domain.Helper.TsysRowsCache<System.Data.DataRow>("SELECT filterid, type, filter FROM htblemailfilters", r => r)
{
}

// htblemailtemplates: the helpdesk mail templates, as stored (nothing in the service reads their columns yet)
public partial class HtblEmailTemplateCache() : PrineMex.Domain.Helper.TsysRowsCache<System.Data.DataRow>("SELECT * FROM htblemailtemplates", r => r)
{
}

// htblfooterattachements: the files shown inline (contentid) in an agent's (userid) mail footer, as stored (nothing in the service reads them yet)
public partial class HtblFooterAttachmentsCache() : PrineMex.Domain.Helper.TsysRowsCache<System.Data.DataRow>("SELECT userid, fileid, contentid FROM htblfooterattachements", r => r)
{
}

public partial interface IMacAddressBlackListFilter
{
    string Filter(string mac);
    bool IsMatch(object macAddress);
}

public partial interface ITableInfoReader
{
}

public partial class MultiregionConfigUnavailableException : System.Exception
{
    public MultiregionConfigUnavailableException(string arg0) { }
}

public partial class ProcessTableManager : PrineMex.IProcessTableManager
{
    public System.Collections.Generic.Dictionary<string, (string Target, string IpAddress)> ProcessTable { get; set; } = new();
}

public partial class TableInfoReader : PrineMex.LECServiceAgent.BL.ITableInfoReader
{
}

public partial class TblAssetGroupsCache
{
    private System.Collections.Generic.Dictionary<int, string> data = new();
    private System.DateTime? loadedUpdate;
    private bool loaded;

    // tblAssetGroups: the name of each asset group, reloaded when its change time differs
    public void Update(System.Data.IDbConnection conn, System.DateTime? lastChanged)
    {
        if (loaded && lastChanged == loadedUpdate) return;
        using var table = PrineMex.DL.Infrastructure.DB.Instance.ExecuteDataset(conn, "SELECT AssetGroupID, AssetGroup FROM tblAssetGroups");
        data = System.Linq.Enumerable.ToDictionary(System.Linq.Enumerable.Cast<System.Data.DataRow>(table.Rows), r => System.Convert.ToInt32(r["AssetGroupID"]), r => (string)r["AssetGroup"]);
        loadedUpdate = lastChanged;
        loaded = true;
    }
}

// tsysMacBlacklist: the MAC address patterns added to the built-in blacklist
public partial class TsysMacBlacklistCache() : PrineMex.Domain.Helper.TsysRowsCache<string>("SELECT Pattern FROM tsysMacBlacklist", r => (string)r["Pattern"])
{
}
