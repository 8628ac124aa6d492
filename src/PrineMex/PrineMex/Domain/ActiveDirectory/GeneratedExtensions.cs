// [SVC-1] The AD sync's statements that must all hold or none (an object's GUID moving to another row): one transaction.
using System.Data;
using PrineMex.DL.Infrastructure;

namespace PrineMex.Domain.ActiveDirectory;

public static partial class GeneratedExtensions
{
    /// <summary>Runs the statements with the parameters in one transaction on the open connection; the rows they changed.
    /// On an error nothing stays changed and the error goes to the caller.</summary>
    public static int ExecuteNonQueryTransactional(this DB value, IDbConnection conn, string sql, IDbDataParameter arg2, IDbDataParameter arg3, IDbDataParameter arg4)
    {
        using var transaction = conn.BeginTransaction();
        try
        {
            using var command = value.NewDbCommand(sql, conn, transaction);
            foreach (var parameter in new[] { arg2, arg3, arg4 }.Where(p => p != null))
                command.Parameters.Add(parameter);
            var changed = command.ExecuteNonQuery();
            transaction.Commit();
            return changed;
        }
        catch
        {
            transaction.Rollback();
            throw;
        }
    }
}
