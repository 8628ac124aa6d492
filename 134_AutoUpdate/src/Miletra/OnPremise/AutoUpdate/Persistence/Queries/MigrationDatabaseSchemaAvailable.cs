using Microsoft.EntityFrameworkCore;
using Miletra.OnPremise.AutoUpdate.IPersistence.Queries;

namespace Miletra.OnPremise.AutoUpdate.Persistence.Queries;

/// <summary>
/// Reports whether the tsysNetworkDiscoveryMigration table exists in the connected SQL Server
/// database, so callers can check before touching it.
/// </summary>
public class MigrationDatabaseSchemaAvailable : IMigrationDatabaseSchemaAvailable
{
    private readonly IDbContextFactory<AutoUpdateContext> _contextFactory;

    public MigrationDatabaseSchemaAvailable(IDbContextFactory<AutoUpdateContext> contextFactory)
    {
        _contextFactory = contextFactory;
    }

    public async Task<bool> Execute(CancellationToken stoppingToken = default)
    {
        // A fresh context per call lets the factory-backed query run independently of other work.
        await using var context = await _contextFactory.CreateDbContextAsync(stoppingToken);
        const string query = """
IF EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID('tsysNetworkDiscoveryMigration')) 
	SELECT 1
ELSE
	SELECT 0;
""";

        // Workaround: EF Core fails to initialize ScalarValues after ExecuteScalar via SqlQuery,
        // causing "Sequence contains no elements". Using SqlQueryRaw avoids this issue.
        // See: https://github.com/dotnet/efcore/issues/32548
        var result = await context.Database.SqlQueryRaw<int>(query).ToListAsync(stoppingToken);
        // The IF/ELSE batch always yields exactly one row, so Single cannot throw here; 1 means
        // the object exists.
        return result.Single() == 1;
    }
}
