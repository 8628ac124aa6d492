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
    internal static TsysAssetGroupScanCachedRow From(System.Data.DataRow r)
    {
        var row = new TsysAssetGroupScanCachedRow
        {
            Id = System.Convert.ToInt32(r["AssetGroupScanID"]), AssetGroupId = PrineMex.Utilities.Utils.FixDbNull<int?>(r["AssetGroupID"]),
            AssetTypeId = PrineMex.Utilities.Utils.FixDbNull<int?>(r["AssetType"]), Report = PrineMex.Utilities.Utils.FixDbNull<string>(r["Report"]),
            ScanNow = System.Convert.ToBoolean(r["ScanNow"]), LastScan = PrineMex.Utilities.Utils.FixDbNullNullableDateTime(r["LastAssetTypescan"]),
            UseDns = System.Convert.ToBoolean(r["DNS"]), Recurring = System.Convert.ToBoolean(r["Recurring"]),
            // "Runs every Waittime Minute(s)/Hours" (the web console's schedule)
            RecurringSeconds = System.Convert.ToInt32(r["Waittime"]) * (System.Convert.ToBoolean(r["Minutes"]) ? 60 : 3600),
        };
        // Day1 (Monday) .. Day7 (Sunday), as in tsysAdsiSchedule; the time of day of each DayNtime
        for (int day = 1; day <= 7; day++)
            row.schedule[day % 7] = System.Convert.ToBoolean(r["Day" + day]) && r["Day" + day + "time"] is System.DateTime time ? time.TimeOfDay : null;
        return row;
    }

    private readonly System.TimeSpan?[] schedule = new System.TimeSpan?[7];
    public int? AssetGroupId { get; set; }
    public int? AssetTypeId { get; set; }
    public string Report { get; set; }

    // the assets of the target, by asset ID: those the report (a view with AssetID) lists, those of the asset type, or the group's members
    public System.Collections.Generic.IEnumerable<dynamic> getRange(System.Data.IDbConnection db2)
    {
        var db = PrineMex.DL.Infrastructure.DB.Instance;
        const string assets = "SELECT a.AssetID, a.Assettype, c.DNSName, a.IPAddress FROM tblAssets a LEFT JOIN tblAssetCustom c ON c.AssetID = a.AssetID WHERE ";
        using var table = Report != null ? db.ExecuteDataset(db2, assets + "a.AssetID IN (SELECT AssetID FROM [" + Report.Replace("]", "]]") + "])")
            : AssetTypeId != null ? db.ExecuteDataset(db2, assets + "a.Assettype = @AssetType", db.NewDBParameter("@AssetType", AssetTypeId))
            : db.ExecuteDataset(db2, assets + "a.AssetID IN (SELECT AssetID FROM tblAssetGroupLink WHERE AssetGroupID = @AssetGroupID)", db.NewDBParameter("@AssetGroupID", AssetGroupId));
        return System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(System.Linq.Enumerable.Cast<System.Data.DataRow>(table.Rows), r => (dynamic)new
        {
            AssetID = System.Convert.ToInt32(r["AssetID"]), Assettype = System.Convert.ToInt32(r["Assettype"]), ScanMethodDescription = "AssetId: " + r["AssetID"],
            DNSName = PrineMex.Utilities.Utils.FixDbNull<string>(r["DNSName"]), IPAddress = PrineMex.Utilities.Utils.FixDbNull<string>(r["IPAddress"]),
        }));
    }

    public System.TimeSpan? GetSchedule(System.DayOfWeek day) => schedule[(int)day];
    public int Id { get; set; }
    public System.DateTime? LastScan { get; set; }
    public bool Recurring { get; set; }
    public int RecurringSeconds { get; set; }
    public bool ScanNow { get; set; }
    public bool UseDns { get; set; }
}

public partial class TsysIPScanRangesCachedRow
{
    internal static TsysIPScanRangesCachedRow From(System.Data.DataRow r)
    {
        var row = new TsysIPScanRangesCachedRow
        {
            Id = System.Convert.ToInt32(r["IprangeID"]), IpStart = (string)r["Ipstart"], IpEnd = (string)r["Ipend"],
            Description = PrineMex.Utilities.Utils.FixDbNull<string>(r["Description"]), Enabled = System.Convert.ToBoolean(r["Enabled"]),
            ScanNow = System.Convert.ToBoolean(r["ScanNow"]), LastScan = PrineMex.Utilities.Utils.FixDbNullNullableDateTime(r["LastIPScan"]),
            Recurring = System.Convert.ToBoolean(r["Recurring"]), PingTimeout = System.Convert.ToInt32(r["PingTimeout"]),
            DontPing = System.Convert.ToBoolean(r["DontPing"]), SavePingedIP = System.Convert.ToBoolean(r["SavePingedIP"]),
            IgnoreWindows = System.Convert.ToBoolean(r["IPIgnoreWindows"]), IgnoreKnownWindows = System.Convert.ToBoolean(r["IPIgnoreKnownWindows"]),
            NoSsh = System.Convert.ToBoolean(r["NoSSH"]), SshPort = System.Convert.ToInt32(r["SSHport"]),
        };
        // Day1 (Monday) .. Day7 (Sunday) with the time of day of each
        for (int day = 1; day <= 7; day++)
            row.schedule[day % 7] = System.Convert.ToBoolean(r["Day" + day]) ? (System.TimeSpan?)r["Day" + day + "Time"] : null;
        return row;
    }

    private readonly System.TimeSpan?[] schedule = new System.TimeSpan?[7];
    public int Id { get; set; }
    public string IpStart { get; set; }
    public string IpEnd { get; set; }
    public string Description { get; set; }
    public bool Enabled { get; set; }
    public bool ScanNow { get; set; }
    public System.DateTime? LastScan { get; set; }
    public bool Recurring { get; set; }
    public int RecurringSeconds { get; set; }
    public bool DontPing { get; set; }
    public System.TimeSpan? GetSchedule(System.DayOfWeek day) => schedule[(int)day];

    public bool IsScheduledNow(System.DateTime now) => IsScheduledNow(GetSchedule(now.DayOfWeek), LastScan, now);

    // due once a scheduled time of today has passed and the range was not scanned since then
    internal static bool IsScheduledNow(System.TimeSpan? time, System.DateTime? lastScan, System.DateTime now)
        => time != null && time < now.TimeOfDay && (lastScan == null || lastScan.Value.Date < now.Date || lastScan.Value.TimeOfDay < time);

    // every IPv4 address from the start to the end of the range
    public System.Collections.Generic.IEnumerable<string> getRange()
    {
        uint start = ToNumber(IpStart), end = ToNumber(IpEnd);
        for (ulong ip = start; ip <= end; ip++)
            yield return new System.Net.IPAddress(System.Net.IPAddress.HostToNetworkOrder((int)(uint)ip)).ToString();
    }

    public bool InRange(System.Net.IPAddress ip) => ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork && ToNumber(IpStart) <= ToNumber(ip.ToString()) && ToNumber(ip.ToString()) <= ToNumber(IpEnd);
    private static uint ToNumber(string ip) => (uint)System.Net.IPAddress.NetworkToHostOrder(System.BitConverter.ToInt32(System.Net.IPAddress.Parse(ip.Trim()).GetAddressBytes(), 0));
    public bool IgnoreKnownWindows { get; set; }
    public bool IgnoreWindows { get; set; }
    public bool NoSsh { get; set; }
    public int PingTimeout { get; set; }
    public bool SavePingedIP { get; set; }
    public string ScheduleSummary() => ToString();
    public override string ToString() => IpStart + " - " + IpEnd + (string.IsNullOrEmpty(Description) ? "" : " (" + Description + ")");
    public int SshPort { get; set; }
}
