// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Domain.ScanningTargets;

// A Workspace ONE UEM (AirWatch) API call of a scan that failed: its message goes into the credential's line of the target's ErrorText
public partial class VMwareWorkspaceOneUemException(string message) : System.Exception(message)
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
    public System.Collections.Generic.List<PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemOrganizationGroup> OrganizationGroups { get; set; }
}
