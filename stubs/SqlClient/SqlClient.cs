// Stand-in for Microsoft.Data.SqlClient (SQL Server's ADO.NET provider): SQL Server can't be had here, so these classes
// open the product database on MariaDB through Miletra.SqlServer (SQL Server style connection strings accepted, T-SQL
// forms MariaDB lacks rewritten by TSql). Only the members the product's callers use.
using System.Collections;
using System.Data;
using System.Data.Common;
using Miletra.SqlServer;
using MySqlConnector;

namespace Microsoft.Data.SqlClient;

public sealed class SqlConnectionEncryptOption
{
    private readonly string _value;
    private SqlConnectionEncryptOption(string value) => _value = value;
    public static SqlConnectionEncryptOption Optional { get; } = new("False");
    public static SqlConnectionEncryptOption Mandatory { get; } = new("True");
    public static SqlConnectionEncryptOption Strict { get; } = new("Strict");
    public override string ToString() => _value;
}

/// <summary>SQL Server connection string keywords over a plain keyword list; MariaDB keywords (Server, Port, Database) stay as given.</summary>
public sealed class SqlConnectionStringBuilder : DbConnectionStringBuilder
{
    public SqlConnectionStringBuilder() { }
    public SqlConnectionStringBuilder(string connectionString) { ConnectionString = connectionString ?? ""; }

    private string Get(params string[] keys)
    {
        foreach (var k in keys)
            if (TryGetValue(k, out var v)) return Convert.ToString(v);
        return "";
    }

    private void Set(string value, params string[] keys)
    {
        foreach (var k in keys.Skip(1)) Remove(k);
        this[keys[0]] = value;
    }

    public string DataSource { get => Get("Data Source", "Server", "Host"); set => Set(value, "Data Source", "Server", "Host"); }
    public string InitialCatalog { get => Get("Initial Catalog", "Database"); set => Set(value, "Initial Catalog", "Database"); }
    public string UserID { get => Get("User ID", "UID", "User"); set => Set(value, "User ID", "UID", "User"); }
    public string Password { get => Get("Password", "PWD"); set => Set(value, "Password", "PWD"); }
    public bool Pooling { get => Get("Pooling") is var p && (p == "" || bool.Parse(p)); set => Set(value.ToString(), "Pooling"); }
    public int CommandTimeout { get => int.TryParse(Get("Command Timeout"), out var t) ? t : 30; set => Set(value.ToString(), "Command Timeout"); }
    public bool TrustServerCertificate { get => Get("TrustServerCertificate") == "True"; set => Set(value.ToString(), "TrustServerCertificate"); }
    public bool IntegratedSecurity { get => Get("Integrated Security") is "True" or "SSPI"; set => Set(value.ToString(), "Integrated Security"); }
    public SqlConnectionEncryptOption Encrypt
    {
        get => Get("Encrypt") == "True" ? SqlConnectionEncryptOption.Mandatory : SqlConnectionEncryptOption.Optional;
        set => Set(value.ToString(), "Encrypt");
    }
}

public sealed class SqlConnection : DbConnection
{
    internal readonly DbConnection Inner;
    public SqlConnection(string connectionString) { Inner = SqlServerDb.CreateConnection(connectionString); }
    public override string ConnectionString { get => Inner.ConnectionString; set => Inner.ConnectionString = SqlServerDb.ToMariaDb(value); }
    public override string Database => Inner.Database;
    public override string DataSource => Inner.DataSource;
    public override string ServerVersion => Inner.ServerVersion;
    public override ConnectionState State => Inner.State;
    public override void ChangeDatabase(string databaseName) => Inner.ChangeDatabase(databaseName);
    public override void Open() => Inner.Open();
    public override Task OpenAsync(CancellationToken cancellationToken) => Inner.OpenAsync(cancellationToken);
    public override void Close() => Inner.Close();
    protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) => Inner.BeginTransaction(isolationLevel);
    protected override DbCommand CreateDbCommand() => Inner.CreateCommand();
    protected override void Dispose(bool disposing) { if (disposing) Inner.Dispose(); base.Dispose(disposing); }
}

public sealed class SqlParameterCollection
{
    private readonly MySqlParameterCollection _inner;
    internal SqlParameterCollection(MySqlParameterCollection inner) => _inner = inner;
    public MySqlParameter AddWithValue(string parameterName, object value) => _inner.AddWithValue(parameterName, value);
    public MySqlParameter Add(string parameterName, SqlDbType type) => Add(parameterName, type, 0);
    public MySqlParameter Add(string parameterName, SqlDbType type, int size)
    {
        var p = new MySqlParameter { ParameterName = parameterName, DbType = ToDbType(type), Size = size };
        _inner.Add(p);
        return p;
    }
    public int Count => _inner.Count;

    private static DbType ToDbType(SqlDbType t) => t switch
    {
        SqlDbType.BigInt => System.Data.DbType.Int64, SqlDbType.Int => System.Data.DbType.Int32, SqlDbType.SmallInt => System.Data.DbType.Int16,
        SqlDbType.TinyInt => System.Data.DbType.Byte, SqlDbType.Bit => System.Data.DbType.Boolean, SqlDbType.Decimal => System.Data.DbType.Decimal,
        SqlDbType.Float => System.Data.DbType.Double, SqlDbType.Real => System.Data.DbType.Single,
        SqlDbType.DateTime or SqlDbType.DateTime2 or SqlDbType.SmallDateTime => System.Data.DbType.DateTime, SqlDbType.Date => System.Data.DbType.Date,
        SqlDbType.DateTimeOffset => System.Data.DbType.DateTimeOffset, SqlDbType.UniqueIdentifier => System.Data.DbType.Guid,
        SqlDbType.VarBinary or SqlDbType.Binary or SqlDbType.Image => System.Data.DbType.Binary,
        SqlDbType.VarChar or SqlDbType.Char or SqlDbType.Text => System.Data.DbType.AnsiString,
        _ => System.Data.DbType.String,
    };
}

public sealed class SqlCommand : IDisposable, IAsyncDisposable
{
    private readonly MySqlCommand _inner;
    public SqlCommand(string commandText, SqlConnection connection)
    {
        _inner = new MySqlCommand(TSql.ToMariaDb(commandText), (MySqlConnection)connection.Inner);
        Parameters = new SqlParameterCollection(_inner.Parameters);
    }
    public SqlParameterCollection Parameters { get; }
    public int CommandTimeout { get => _inner.CommandTimeout; set => _inner.CommandTimeout = value; }
    public object ExecuteScalar() => _inner.ExecuteScalar();
    public Task<object> ExecuteScalarAsync(CancellationToken cancellationToken = default) => _inner.ExecuteScalarAsync(cancellationToken);
    public int ExecuteNonQuery() => _inner.ExecuteNonQuery();
    public Task<int> ExecuteNonQueryAsync(CancellationToken cancellationToken = default) => _inner.ExecuteNonQueryAsync(cancellationToken);
    public SqlDataReader ExecuteReader() => new(_inner.ExecuteReader());
    public async Task<SqlDataReader> ExecuteReaderAsync(CancellationToken cancellationToken = default) => new(await _inner.ExecuteReaderAsync(cancellationToken));
    public async Task<SqlDataReader> ExecuteReaderAsync(CommandBehavior behavior, CancellationToken cancellationToken = default) =>
        new(await _inner.ExecuteReaderAsync(behavior, cancellationToken));
    public void Dispose() => _inner.Dispose();
    public ValueTask DisposeAsync() => _inner.DisposeAsync();
}

/// <summary>The rows of a MariaDB result under SQL Server's reader type.</summary>
public sealed class SqlDataReader : DbDataReader
{
    private readonly DbDataReader _r;
    internal SqlDataReader(DbDataReader reader) => _r = reader;
    public override object this[int ordinal] => _r[ordinal];
    public override object this[string name] => _r[name];
    public override int Depth => _r.Depth;
    public override int FieldCount => _r.FieldCount;
    public override bool HasRows => _r.HasRows;
    public override bool IsClosed => _r.IsClosed;
    public override int RecordsAffected => _r.RecordsAffected;
    public override bool GetBoolean(int ordinal) => _r.GetBoolean(ordinal);
    public override byte GetByte(int ordinal) => _r.GetByte(ordinal);
    public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) => _r.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length);
    public override char GetChar(int ordinal) => _r.GetChar(ordinal);
    public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) => _r.GetChars(ordinal, dataOffset, buffer, bufferOffset, length);
    public override string GetDataTypeName(int ordinal) => _r.GetDataTypeName(ordinal);
    public override DateTime GetDateTime(int ordinal) => _r.GetDateTime(ordinal);
    public override decimal GetDecimal(int ordinal) => _r.GetDecimal(ordinal);
    public override double GetDouble(int ordinal) => _r.GetDouble(ordinal);
    public override IEnumerator GetEnumerator() => _r.GetEnumerator();
    public override Type GetFieldType(int ordinal) => _r.GetFieldType(ordinal);
    public override float GetFloat(int ordinal) => _r.GetFloat(ordinal);
    public override Guid GetGuid(int ordinal) => _r.GetGuid(ordinal);
    public override short GetInt16(int ordinal) => _r.GetInt16(ordinal);
    public override int GetInt32(int ordinal) => _r.GetInt32(ordinal);
    public override long GetInt64(int ordinal) => _r.GetInt64(ordinal);
    public override string GetName(int ordinal) => _r.GetName(ordinal);
    public override int GetOrdinal(string name) => _r.GetOrdinal(name);
    public override string GetString(int ordinal) => _r.GetString(ordinal);
    public override object GetValue(int ordinal) => _r.GetValue(ordinal);
    public override int GetValues(object[] values) => _r.GetValues(values);
    public override bool IsDBNull(int ordinal) => _r.IsDBNull(ordinal);
    public override Task<bool> IsDBNullAsync(int ordinal, CancellationToken cancellationToken) => _r.IsDBNullAsync(ordinal, cancellationToken);
    public override Stream GetStream(int ordinal) => _r.GetStream(ordinal);
    public override DataTable GetSchemaTable() => _r.GetSchemaTable();
    public override bool NextResult() => _r.NextResult();
    public override bool Read() => _r.Read();
    public override Task<bool> ReadAsync(CancellationToken cancellationToken) => _r.ReadAsync(cancellationToken);
    public override void Close() => _r.Close();
    protected override void Dispose(bool disposing) { if (disposing) _r.Dispose(); base.Dispose(disposing); }
    public override ValueTask DisposeAsync() => _r.DisposeAsync();
}
