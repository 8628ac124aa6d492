using System.Data;
using System.Data.Common;
using Miletra.SqlServer;
using PrineMex.Utilities.Data;

namespace PrineMex.DL.Infrastructure;

/// <summary>
/// Raw SQL on the product database. The SQL stays T-SQL as the callers write it; stubs/SqlServer rewrites the few
/// forms MariaDB lacks and opens the connection (a SQL Server style connection string is accepted).
/// </summary>
public sealed class DB : IDB
{
    public static DB Instance { get; } = new DB();

    public string ConnectionString { get; set; }
    public bool IsLocalDb { get; set; }

    /// <summary>The connection string with the settings the service relies on (pooling on).</summary>
    public static string EnrichConnectionString(string connectionString)
    {
        var b = new DbConnectionStringBuilder { ConnectionString = connectionString ?? "" };
        if (!b.ContainsKey("Pooling")) b["Pooling"] = "true";
        return b.ConnectionString;
    }

    public IDbConnection NewDbConnection() => NewDbConnection(ConnectionString);
    public IDbConnection NewDbConnection(string connectionString) => SqlServerDb.CreateConnection(connectionString);
    public IDbConnection NewDbConnection(int line, string member = null, string file = null) => NewDbConnection(ConnectionString);
    public IDbConnection NewDbConnection(string connectionString, int line, string member, string file) => NewDbConnection(connectionString);

    public bool OpenConn(IDbConnection conn)
    {
        if (conn.State != ConnectionState.Open) conn.Open();
        return conn.State == ConnectionState.Open;
    }

    public bool CloseConn(IDbConnection conn)
    {
        if (conn != null && conn.State != ConnectionState.Closed) conn.Close();
        return conn == null || conn.State == ConnectionState.Closed;
    }

    public DbCommand NewDbCommand() => new SqlServerCommand();

    public DbCommand NewDbCommand(string sql) => NewDbCommand(sql, null);

    public DbCommand NewDbCommand(string sql, IDbConnection conn, params DbParameter[] parameters)
    {
        var cmd = NewDbCommand(sql, conn);
        cmd.Parameters.AddRange(parameters);
        return cmd;
    }

    public DbCommand NewDbCommand(string sql, IDbConnection conn, IDbTransaction transaction = null)
    {
        var cmd = NewDbCommand();
        cmd.CommandText = TSql.ToMariaDb(sql);
        cmd.Connection = (DbConnection)conn;
        cmd.Transaction = (DbTransaction)transaction;
        return cmd;
    }

    public DbDataAdapter NewDbDataAdapter() => new SqlServerDataAdapter();

    public DbParameter NewDBParameter() => SqlServerDb.Factory.CreateParameter();

    public DbParameter NewDBParameter(string name, object value)
    {
        var p = SqlServerDb.Factory.CreateParameter();
        p.ParameterName = name;
        p.Value = value ?? DBNull.Value;
        return p;
    }

    public IDbDataParameter NewHashParameter(string name, string hash) => NewDBParameter(name, hash);

    public void AddParameterWithValue(IDbCommand command, string name, object value) => command.Parameters.Add(NewDBParameter(name, value));

    public DataTable ExecuteDataset(string sql, params IDbDataParameter[] parameters) => WithConnection(c => ExecuteDataset(c, sql, parameters));

    public DataTable ExecuteDataset(IDbConnection conn, string sql, params IDbDataParameter[] parameters)
    {
        using var cmd = Command(conn, sql, parameters);
        using var reader = cmd.ExecuteReader();
        var table = new DataTable();
        table.Load(reader);
        return table;
    }

    public int ExecuteNonQuery(string sql, params IDbDataParameter[] parameters) => WithConnection(c => ExecuteNonQuery(c, sql, parameters));

    public int ExecuteNonQuery(IDbConnection conn, string sql, params IDbDataParameter[] parameters)
    {
        using var cmd = Command(conn, sql, parameters);
        return cmd.ExecuteNonQuery();
    }

    public int ExecuteNonQuery(IDbConnection conn, string sql, out int sqlError)
    {
        try
        {
            sqlError = 0;
            return ExecuteNonQuery(conn, sql, Array.Empty<IDbDataParameter>());
        }
        catch (DbException ex)
        {
            sqlError = ex.ErrorCode != 0 ? ex.ErrorCode : -1;
            return -1;
        }
    }

    public object ExecuteScalar(string sql, params IDbDataParameter[] parameters) => WithConnection(c => ExecuteScalar(c, sql, parameters));
    public object ExecuteScalar(string sql, object[] parameters) => ExecuteScalar(sql, parameters.Cast<IDbDataParameter>().ToArray());

    public object ExecuteScalar(IDbConnection conn, string sql, params IDbDataParameter[] parameters)
    {
        using var cmd = Command(conn, sql, parameters);
        return cmd.ExecuteScalar();
    }

    public void ExecuteInsert(string sql, out int generatedId, params IDataParameter[] parameters)
    {
        using var conn = NewDbConnection();
        generatedId = 0;
        ExecuteInsert(conn, sql, ref generatedId, parameters);
    }

    public void ExecuteInsert(IDbConnection conn, string sql, ref int generatedId, params IDataParameter[] parameters)
    {
        using var cmd = Command(conn, sql, parameters.Cast<IDbDataParameter>().ToArray());
        cmd.ExecuteNonQuery();
        using var id = Command(conn, "SELECT LAST_INSERT_ID()", Array.Empty<IDbDataParameter>());
        generatedId = Convert.ToInt32(id.ExecuteScalar());
    }

    public int GetUniqueKey(IDbConnection conn, string table, string idColumn, params IDbDataParameter[] parameters)
    {
        string Col(IDbDataParameter p) => p.ParameterName.TrimStart('@');
        var id = 0;
        // 128's callers pass the SELECT that finds the row's id and the INSERT that adds it in place of table and id column
        if (table.TrimStart().StartsWith("SELECT ", StringComparison.OrdinalIgnoreCase))
        {
            var hit = ExecuteScalar(conn, table, Clone(parameters));
            if (hit != null && hit != DBNull.Value) return Convert.ToInt32(hit);
            ExecuteInsert(conn, idColumn, ref id, Clone(parameters));
            return id;
        }
        var where = string.Join(" AND ", parameters.Select(p => $"{Col(p)} = {p.ParameterName}"));
        var found = ExecuteScalar(conn, $"SELECT {idColumn} FROM {table} WHERE {where}", Clone(parameters));
        if (found != null && found != DBNull.Value) return Convert.ToInt32(found);
        var insert = $"INSERT INTO {table} ({string.Join(", ", parameters.Select(Col))}) VALUES ({string.Join(", ", parameters.Select(p => p.ParameterName))})";
        ExecuteInsert(conn, insert, ref id, Clone(parameters));
        return id;
    }

    private IDbDataParameter[] Clone(IDbDataParameter[] parameters) => parameters.Select(p => NewDBParameter(p.ParameterName, p.Value)).ToArray();

    private DbCommand Command(IDbConnection conn, string sql, IDbDataParameter[] parameters)
    {
        OpenConn(conn);
        var cmd = NewDbCommand(sql, conn);
        foreach (var p in parameters ?? Array.Empty<IDbDataParameter>())
            if (p != null) cmd.Parameters.Add(p);
        return cmd;
    }

    private T WithConnection<T>(Func<IDbConnection, T> work)
    {
        using var conn = NewDbConnection();
        return work(conn);
    }
}
