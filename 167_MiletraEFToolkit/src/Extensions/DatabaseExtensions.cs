/*
 * Builds a parameterized query against SQL Server dynamic management views. The query selects the
 * session ids of requests on the connection's current database, excluding the current session. It
 * runs the query with ExecuteNonQuery on the context's own connection. The connection is opened
 * only when it was closed and is closed again afterwards, so a caller's open connection is left as
 * it was.
 */
using Microsoft.EntityFrameworkCore;
using System.Data;

namespace Miletra.EF.Toolkit.Extensions;

public static class DatabaseExtensions
{
    //https://stackoverflow.com/questions/2164540/how-do-i-close-sql-database-connections-in-entity-framework-4

    /// <summary>
    /// Kills all connections to the database,
    /// except the connection being used to execute the command
    /// (otherwise the database would not be able to be deleted).
    /// </summary>
    public static void KillConnectionsToTheDatabase(this Microsoft.EntityFrameworkCore.Infrastructure.DatabaseFacade database)
    {
        var dbConnection = database.GetDbConnection();

        using var command = dbConnection.CreateCommand();
        command.CommandText = "SELECT" +
            " spid = er.session_id," +
            " [db] = DB_NAME(er.database_id)" +
            " FROM sys.dm_exec_requests er" +
            " JOIN sys.dm_exec_sessions es ON er.session_id = es.session_id" +
            " WHERE er.database_id = DB_ID(@dbName)" +
            "   AND er.session_id <> @@SPID";
        command.CommandType = CommandType.Text;

        var parameter = command.CreateParameter();
        parameter.ParameterName = "@dbName";
        parameter.DbType = DbType.String;
        // The database name comes from the connection itself, so the query targets whichever
        // database the connection is currently using.
        parameter.Value = dbConnection.Database;
        command.Parameters.Add(parameter);

        // Recording the initial state lets the finally block close only a connection this method
        // opened, even when execution throws.
        var openConnection = command.Connection.State == ConnectionState.Open;
        if (!openConnection) command.Connection.Open();

        try
        {
            command.ExecuteNonQuery();
        }
        finally
        {
            if (!openConnection) command.Connection.Close();
        }
    }
}
