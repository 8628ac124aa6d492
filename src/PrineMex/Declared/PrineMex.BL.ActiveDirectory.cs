// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.BL.ActiveDirectory;

public partial class EventAlert
{
    public object Alertname { get; set; }
    public string AssetUnique { get; set; }
    public string Eventcode { get; set; }
    public string Eventtype { get; set; }
    public string Logfile { get; set; }
    public object MailRecipients { get; set; }
    public string Message { get; set; }
    public string Sourcename { get; set; }
    public System.DateTime Timegenerated { get; set; }
    public string User { get; set; }
}

public partial class TsysLogScheduleCachedRow
{
    public object Id { get; set; }
    public System.TimeSpan Interval { get; set; }
    public System.DateTime? LastScanned { get; set; }
    public string NetbiosDomain { get; set; }
    public bool ScanNow { get; set; }
    public string ScanTarget { get; set; }
    public int ScanType { get; set; }
}
