// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Domain.ScanningTargets;

public partial class VMwareWorkspaceOneUemException : System.Exception
{
}

public partial class VMwareWorkspaceOneUemScanningTarget
{
    public string ErrorText { get; set; }
    public int Id { get; set; }
    // flagged for an immediate scan from the web console; the job clears the flag after scanning
    public bool IsScanNow() => ScanNow;
    public System.DateTime? LastScanned { get; set; }
    public bool ScanNow { get; set; }
}

public partial class VMwareWorkspaceOneUemScanResult
{
    public dynamic OrganizationGroups { get; set; }
}
