// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.IDL.AutoUpdate;

public partial interface IAutoUpdateConfigRepository
{
    void UpdateType(int arg0, Miletra.EF.Toolkit.IDbContext arg1);
}
