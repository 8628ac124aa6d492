// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.IDL.ScanningTargets;

public partial interface IVMwareWorkspaceOneUemScanningTargetRepository
{
    void UpdateAndSave(PrineMex.Domain.ScanningTargets.VMwareWorkspaceOneUemScanningTarget handleTarget, Miletra.EF.Toolkit.IDbContext context);
}
