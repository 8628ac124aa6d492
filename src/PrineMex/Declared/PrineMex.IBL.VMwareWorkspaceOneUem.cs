// Declared for the callers in 128_PrineMex; its implementation is PrineMex/SA/VMwareWorkspaceOneUem/VMwareWorkspaceOneUemManager.cs.
namespace PrineMex.IBL.VMwareWorkspaceOneUem;

public partial interface IVMwareWorkspaceOneUemManager
{
    PrineMex.Utilities.HttpClient.CredentialCheckResult IsValidCredential(PrineMex.Domain.SystemCredential systemCredential);
    System.Collections.Generic.List<PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemOrganizationGroup> SaveVMwareWorkspaceOneUemOrganizationGroups(System.Collections.Generic.List<PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemOrganizationGroup> organizationGroups, Miletra.EF.Toolkit.IDbContext repositoryContext);
    PrineMex.Domain.ScanningTargets.VMwareWorkspaceOneUemScanResult ScanTarget(string basicAuth, object apiURL, object apiKey);
}
