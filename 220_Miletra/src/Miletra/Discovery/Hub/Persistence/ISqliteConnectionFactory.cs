/*
 * Supplies SQLite connections either synchronously or asynchronously, and only the async form
 * accepts a cancellation token, which is optional.
 */
using Microsoft.Data.Sqlite;

namespace Miletra.Discovery.Hub.Persistence;

public interface ISqliteConnectionFactory
{
    SqliteConnection GetConnection();
    Task<SqliteConnection> GetConnectionAsync(CancellationToken cancellationToken = default);
}
