/*
 * Reads the credential encryption version from dbo.tsysConfig with a raw SQL query. Execute
 * creates and disposes its own context on each call, runs VersionQuery, and throws unless exactly
 * one row comes back. VersionQuery is static and takes an existing context, so it can run against
 * any AutoUpdateContext.
 */
using Microsoft.EntityFrameworkCore;
using Miletra.OnPremise.AutoUpdate.IPersistence.Queries;

namespace Miletra.OnPremise.AutoUpdate.Persistence.Queries;

internal class CredentialEncryptionVersionQuery : ICredentialEncryptionVersionQuery
{
    private readonly IDbContextFactory<AutoUpdateContext> _contextFactory;

    public CredentialEncryptionVersionQuery(IDbContextFactory<AutoUpdateContext> contextFactory)
    {
        _contextFactory = contextFactory;
    }

    public async Task<int> Execute(CancellationToken cancellationToken = default)
    {
        await using var context = await _contextFactory.CreateDbContextAsync(cancellationToken);

        var rows = await VersionQuery(context)
            .ToListAsync(cancellationToken);

        // The IF branch always yields one row and the TOP 1 branch yields zero or one, so any
        // count other than one means the column exists but the table is empty.
        if (rows.Count != 1)
        {
            throw new InvalidOperationException("tsysConfig has no row, so the credential encryption version is unknown.");
        }

        return rows[0];
    }

    internal static IQueryable<int> VersionQuery(AutoUpdateContext context)
    {
        // Checking COL_LENGTH first keeps this safe against schemas that lack the
        // EncryptionVersion column: version 0 is returned in that case.
        const string sql = """
            IF COL_LENGTH('dbo.tsysConfig', 'EncryptionVersion') IS NULL
                SELECT 0 AS Value
            ELSE
                EXEC('SELECT TOP 1 EncryptionVersion AS Value FROM dbo.tsysConfig')
            """;

        // SqlQueryRaw<int> maps the single column named Value, which is why both branches alias
        // their result as Value.
        return context.Database.SqlQueryRaw<int>(sql);
    }
}
