// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.VproAmt;

public static partial class VproAmt
{
    public static void GetVproAMT(object asset, System.Data.IDbConnection conn) => throw new NotImplementedException();
}
