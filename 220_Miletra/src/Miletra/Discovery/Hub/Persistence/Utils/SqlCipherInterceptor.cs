using System.Data.Common;
using Miletra.Discovery.Common.Security;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore.Diagnostics;

namespace Miletra.Discovery.Hub.Persistence.Utils;

public sealed class SqlCipherInterceptor : DbConnectionInterceptor, IDisposable, ISqliteConnectionFactory
{
    private readonly string _connectionstring;
    private SimpleDataEncryption _encryption = null!;
    private string _secondPragma = null!;
    private string _thirdPragma = null!;

    public SqlCipherInterceptor(Guid hubConfigId, string connectionString)
    {
        _connectionstring = connectionString;
        InitializeEncryption(hubConfigId);
    }

    public SqliteConnection GetConnection()
    {
        var conn = new SqliteConnection(_connectionstring);
        conn.Open();
        SetupCipher(conn);

        return conn;
    }

    public async Task<SqliteConnection> GetConnectionAsync(CancellationToken cancellationToken = default)
    {
        var conn = new SqliteConnection(_connectionstring);
        await conn.OpenAsync(cancellationToken);
        await SetupCipher(conn, cancellationToken);

        return conn;
    }

    public override async Task ConnectionOpenedAsync(
        DbConnection connection,
        ConnectionEndEventData eventData,
        CancellationToken cancellationToken = default)
    {
        await SetupCipher(connection, cancellationToken);
    }

    public override void ConnectionOpened(
        DbConnection connection,
        ConnectionEndEventData eventData)
    {
        SetupCipher(connection);
    }

    private void SetupCipher(DbConnection dbConnection)
    {
        using (var command1 = dbConnection.CreateCommand())
        {
            command1.CommandText = _encryption.Decrypt(_secondPragma);
            command1.ExecuteNonQuery();

            using (var command2 = dbConnection.CreateCommand())
            {
                command2.CommandText = _encryption.Decrypt($"{_thirdPragma}");
                command2.ExecuteNonQuery();
            }
        }
    }

    private async Task SetupCipher(DbConnection dbConnection, CancellationToken cancellationToken = default)
    {
        await using var command1 = dbConnection.CreateCommand();
        command1.CommandText = _encryption.Decrypt(_secondPragma);
        await command1.ExecuteNonQueryAsync(cancellationToken);

        await using var command2 = dbConnection.CreateCommand();
        command2.CommandText = _encryption.Decrypt($"{_thirdPragma}");
        await command2.ExecuteNonQueryAsync(cancellationToken);
    }

    private static string GenerateDefaultPassword(Guid id)
    {
        return $"{id}"[..SimpleDataEncryption.KeyLength];
    }

    private void InitializeEncryption(Guid id)
    {
        _encryption = new SimpleDataEncryption(GenerateDefaultPassword(id));
        _secondPragma = _encryption.Encrypt("PRAGMA mmap_size = 30000000000;");
        _thirdPragma = _encryption.Encrypt("PRAGMA cache_size = -20000000;");
    }

    public void Dispose()
    {
        _encryption.Dispose();
    }
}
