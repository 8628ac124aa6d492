// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.IBL.Helper;

public static partial class AssetType
{
    public static int Unknownasset { get; set; }
}

public partial interface IFirstRunHelper
{
    bool IsSystemInFirstRunMode();
    System.Threading.Tasks.Task WaitForFirstRun();
}

public partial interface ISystemInfoHelper
{
    bool IsEnoughDiskSpaceAvailable(string file, int arg1);
    bool IsEnoughMemoryAvailable(System.Action<string> info);
}

public partial class TsysAssetGroupScanCachedRow
{
    public System.Collections.Generic.IEnumerable<dynamic> getRange(System.Data.IDbConnection db2) => throw new NotImplementedException();
    public System.TimeSpan? GetSchedule(System.DayOfWeek day) => throw new NotImplementedException();
    public int Id { get; set; }
    public System.DateTime? LastScan { get; set; }
    public bool Recurring { get; set; }
    public int RecurringSeconds { get; set; }
    public bool ScanNow { get; set; }
    public bool UseDns { get; set; }
}

public partial class TsysIPScanRangesCachedRow
{
    public bool DontPing { get; set; }
    public System.Collections.Generic.IEnumerable<string> getRange() => throw new NotImplementedException();
    public bool IgnoreKnownWindows { get; set; }
    public bool IgnoreWindows { get; set; }
    public bool NoSsh { get; set; }
    public int PingTimeout { get; set; }
    public bool SavePingedIP { get; set; }
    public string ScheduleSummary() => throw new NotImplementedException();
    public int SshPort { get; set; }
}
