// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.BL.Utilities;

// tsysAdsiSchedule.ScanType: 1 a computer, as the console's scanning targets page shows a row of Scantype "1" (its other values as an AD path)
public enum AdsiScheduleTypes { Computer = 1, Path = 0 }

public partial class TsysAdsiScheduleCachedRow
{
    public object Id { get; set; }
    internal static TsysAdsiScheduleCachedRow From(System.Data.DataRow r)
    {
        var row = new TsysAdsiScheduleCachedRow
        {
            Id = System.Convert.ToInt32(r["ScheduleID"]), NetbiosDomain = (string)r["NetbiosDomain"], ScanTarget = (string)r["ScanTarget"],
            ScanType = (AdsiScheduleTypes)System.Convert.ToInt32(r["ScanType"]), ScanNow = System.Convert.ToBoolean(r["ScanNow"]),
            LastScanned = PrineMex.Utilities.Utils.FixDbNullNullableDateTime(r["LastScanned"]),
        };
        // Day1 (Monday) .. Day7 (Sunday), as in tsysIPScanRanges; the time of day of each DayNtime
        for (int day = 1; day <= 7; day++)
            row.schedule[day % 7] = System.Convert.ToBoolean(r["Day" + day]) && r["Day" + day + "time"] is System.DateTime time ? time.TimeOfDay : null;
        return row;
    }

    private readonly System.TimeSpan?[] schedule = new System.TimeSpan?[7];
    public bool ScanNow { get; set; }
    public System.DateTime? LastScanned { get; set; }
    // the scanner has no other gate: a ScanNow request (cleared after the scan) or the IP range rule on this day's time
    public bool IsScheduledNow(System.DateTime databaseDate) => ScanNow || PrineMex.IBL.Helper.TsysIPScanRangesCachedRow.IsScheduledNow(schedule[(int)databaseDate.DayOfWeek], LastScanned, databaseDate);
    public string NetbiosDomain { get; set; }
    public string ScanTarget { get; set; }
    public PrineMex.BL.Utilities.AdsiScheduleTypes ScanType { get; set; }
}
