// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.BL.Utilities;

public enum AdsiScheduleTypes { Computer, Path }

public partial class TsysAdsiScheduleCachedRow
{
    public object Id { get; set; }
    public bool IsScheduledNow(System.DateTime databaseDate) => throw new NotImplementedException();
    public string NetbiosDomain { get; set; }
    public string ScanTarget { get; set; }
    public PrineMex.BL.Utilities.AdsiScheduleTypes ScanType { get; set; }
}
