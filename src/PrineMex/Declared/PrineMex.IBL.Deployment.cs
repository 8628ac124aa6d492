// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.IBL.Deployment;

public partial interface IPackageStepConditionManager
{
    PrineMex.Domain.Helper.PackageStepCondition GetPackageStepCondition(int conditionId, Miletra.EF.Toolkit.IDbContext context);
    void UpdatePackageStepConditions(System.Collections.Generic.List<PrineMex.Domain.Helper.PackageStepCondition> packageStepConditions, PrineMex.DL.DatabaseContext context);
}

public partial interface ISystemPackageManager
{
    PrineMex.Domain.Deployment.Package GetSystemPackage(int packageId, PrineMex.DL.DatabaseContext context);
}
