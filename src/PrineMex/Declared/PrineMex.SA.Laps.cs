// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.SA.Laps;

public partial interface ILapsClient
{
}

public partial class LapsClient : PrineMex.SA.Laps.ILapsClient
{
}

public partial class LapsCredentialManager : PrineMex.BL.Credentials.ILapsCredentialManager
{
    public void CleanupExpired(int days, Miletra.EF.Toolkit.IDbContext context) => throw new NotImplementedException();
}
