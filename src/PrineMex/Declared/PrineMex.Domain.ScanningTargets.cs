// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Domain.ScanningTargets;

public partial class VMwareWorkspaceOneUemException : System.Exception
{
}

public partial class VMwareWorkspaceOneUemScanningTarget
{
    public string ErrorText { get; set; }
    public dynamic Id { get; set; }
    public bool IsScanNow() => throw new NotImplementedException();
    public object LastScanned { get; set; }
    public bool ScanNow { get; set; }
}

public partial class VMwareWorkspaceOneUemScanResult
{
    public dynamic OrganizationGroups { get; set; }
}
