// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.UpgradeActions;

public partial interface ICheckNegotiatedTerms
{
}

public partial interface ICloudUnlinkingManager
{
    bool Unlink(object thisServer);
}

public partial interface IPerformUnlinkCloudInstallationWithoutDataDeletion
{
}

public partial class UpgradeActionManager
{
    public void HandleUpgrade() => throw new NotImplementedException();
}

public partial class VerifyAndUpdateAgentVersions
{
    public void Execute(System.Data.IDbConnection conn) => throw new NotImplementedException();
}
