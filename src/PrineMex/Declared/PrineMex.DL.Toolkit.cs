// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.DL.Toolkit;

public partial class DbContextFactory
{
    public DbContextFactory(bool arg0) { }
    public dynamic Create(System.Data.IDbConnection conn) => throw new NotImplementedException();
}
