/*
 * Declares two rollbacks: a database rolled back from a named backup file, and an installation's
 * folder. Each reports its outcome as a FluentResults Result.
 */
using FluentResults;
using Miletra.OnPremise.AutoUpdate.Domain;
using Microsoft.Data.SqlClient;

namespace Miletra.OnPremise.AutoUpdate.BL.Rollback;

public interface IRollbackManager
{
    public Result RollbackDatabase(SqlConnectionStringBuilder connectionString, string backupFileName);
    public Result RollbackFolder(MiletraInstallation miletraInstallation);
}
