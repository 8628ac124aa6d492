// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.IBL.VMwareWorkspaceOneUem;

public partial interface IVMwareWorkspaceOneUemManager
{
    PrineMex.Utilities.HttpClient.CredentialCheckResult IsValidCredential(PrineMex.Domain.SystemCredential systemCredential);
    object SaveVMwareWorkspaceOneUemOrganizationGroups(object organizationGroups, Miletra.EF.Toolkit.IDbContext repositoryContext);
    PrineMex.Domain.ScanningTargets.VMwareWorkspaceOneUemScanResult ScanTarget(string basicAuth, object apiURL, object apiKey);
}
