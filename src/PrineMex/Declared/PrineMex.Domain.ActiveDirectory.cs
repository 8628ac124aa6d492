// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Domain.ActiveDirectory;

public partial class BitLockerRecoveryKey
{
    public int AdObjectId { get; set; }
}

public static partial class GeneratedExtensions
{
    public static int ExecuteNonQueryTransactional(this PrineMex.DL.Infrastructure.DB value, System.Data.IDbConnection conn, string sql, System.Data.IDbDataParameter arg2, System.Data.IDbDataParameter arg3, System.Data.IDbDataParameter arg4) => throw new NotImplementedException();
}
