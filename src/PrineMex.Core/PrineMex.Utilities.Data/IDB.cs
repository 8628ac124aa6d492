using System.Data;
using System.Data.Common;

namespace PrineMex.Utilities.Data;

/// <summary>The service's raw SQL access (implemented by PrineMex.DL.Infrastructure.DB).</summary>
public interface IDB
{
    string ConnectionString { get; set; }
    bool IsLocalDb { get; set; }

    IDbConnection NewDbConnection();
    IDbConnection NewDbConnection(string connectionString);
    IDbConnection NewDbConnection(int line, string member = null, string file = null);
    IDbConnection NewDbConnection(string connectionString, int line, string member, string file);
    bool OpenConn(IDbConnection conn);
    bool CloseConn(IDbConnection conn);

    DbCommand NewDbCommand();
    DbCommand NewDbCommand(string sql);
    DbCommand NewDbCommand(string sql, IDbConnection conn, params DbParameter[] parameters);
    DbCommand NewDbCommand(string sql, IDbConnection conn, IDbTransaction transaction = null);
    DbDataAdapter NewDbDataAdapter();
    DbParameter NewDBParameter();
    DbParameter NewDBParameter(string ParameterName, object Value);
    IDbDataParameter NewHashParameter(string name, string hash);
    void AddParameterWithValue(IDbCommand command, string name, object value);

    DataTable ExecuteDataset(string sql, params IDbDataParameter[] parameters);
    DataTable ExecuteDataset(IDbConnection conn, string sql, params IDbDataParameter[] parameters);
    int ExecuteNonQuery(string sql, params IDbDataParameter[] parameters);
    int ExecuteNonQuery(IDbConnection conn, string sql, params IDbDataParameter[] parameters);
    /// <summary>Runs the statement; <paramref name="sqlError"/> is 0 on success, else the server's error number.</summary>
    int ExecuteNonQuery(IDbConnection conn, string sql, out int sqlError);
    object ExecuteScalar(string sql, params IDbDataParameter[] parameters);
    object ExecuteScalar(string sql, object[] parameters);
    object ExecuteScalar(IDbConnection conn, string sql, params IDbDataParameter[] parameters);
    /// <summary>Runs an INSERT and returns the id it generated.</summary>
    void ExecuteInsert(string sql, out int generatedId, params IDataParameter[] parameters);
    void ExecuteInsert(IDbConnection conn, string sql, ref int generatedId, params IDataParameter[] parameters);
    /// <summary>The id of the row of <paramref name="table"/> whose columns equal the parameters (the first parameter's column holds the id); the row is added when missing.</summary>
    int GetUniqueKey(IDbConnection conn, string table, string idColumn, params IDbDataParameter[] parameters);
}
