/*
 * Declares database helpers: an async connection test, a schema version check, an edition lookup,
 * a combined rollback and space prerequisite check, a space snapshot in a Result, and a table
 * existence test. Some take a raw connection string, others a builder, and IsMinimumSchemaVersion
 * takes neither.
 */
using Miletra.OnPremise.AutoUpdate.Domain;
using Microsoft.Data.SqlClient;
using FluentResults;

namespace Miletra.OnPremise.AutoUpdate.IBL;

public interface IDatabaseMethods
{
    public Task<bool> CanConnectAsync(string connectionString);
    public bool IsMinimumSchemaVersion(); 
    public string? GetDatabaseEdition(SqlConnectionStringBuilder sqlConStrBuilder);
    public bool CheckDatabaseRollbackAndSpaceCheckPrerequisites(SqlConnectionStringBuilder sqlConStrBuilder);
    public Result<DatabaseSpaceSnapshot> GetDatabaseSpace(SqlConnectionStringBuilder sqlConStrBuilder);
    public bool TableExists(string connectionString, string tableName);
}
