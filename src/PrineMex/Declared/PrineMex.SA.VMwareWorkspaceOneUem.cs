// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.SA.VMwareWorkspaceOneUem;

public partial class VMwareWorkspaceOneUemManager : PrineMex.IBL.VMwareWorkspaceOneUem.IVMwareWorkspaceOneUemManager
{
    public object SaveVMwareWorkspaceOneUemOrganizationGroups(object organizationGroups, Miletra.EF.Toolkit.IDbContext repositoryContext) => throw new NotImplementedException();
    public PrineMex.Domain.ScanningTargets.VMwareWorkspaceOneUemScanResult ScanTarget(string basicAuth, object apiURL, object apiKey) => throw new NotImplementedException();
}
