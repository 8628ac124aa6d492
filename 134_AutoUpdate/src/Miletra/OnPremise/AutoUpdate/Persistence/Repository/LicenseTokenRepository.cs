/*
 * Stores, finds and deletes license tokens, which are looked up by environment and token type.
 * Each method opens its own context from the factory and disposes it on return. Entities passed in
 * or returned are therefore not tracked across calls, and each save changes only the given token.
 */
using Miletra.OnPremise.AutoUpdate.Enum;
using Miletra.OnPremise.AutoUpdate.Domain.Configuration;
using Miletra.OnPremise.AutoUpdate.IPersistence;
using Microsoft.EntityFrameworkCore;

namespace Miletra.OnPremise.AutoUpdate.Persistence.Repository;

internal class LicenseTokenRepository : ILicenseTokenRepository
{
    private readonly IDbContextFactory<AutoUpdateContext> _dbContextFactory;

    public LicenseTokenRepository(IDbContextFactory<AutoUpdateContext> dbContextFactory)
    {
        _dbContextFactory = dbContextFactory;
    }

    public async Task AddOrUpdateLicenseTokenAsync(LicenseToken licenseToken, CancellationToken cancellationToken)
    {
        await using var context = await _dbContextFactory.CreateDbContextAsync(cancellationToken);
        // Update marks the entity as modified, or as added when its key is store-generated and
        // unset. One call thus covers both insert and update.
        context.LicenseToken.Update(licenseToken);
        await context.SaveChangesAsync(cancellationToken);
    }

    public async Task<LicenseToken?> GetLicenseTokenAsync(ConfigurationEnvironment environment, TokenType tokenType, CancellationToken cancellationToken)
    {
        await using var context = await _dbContextFactory.CreateDbContextAsync(cancellationToken);
        // Returns null when no token matches this environment and token type pair.
        return await context.LicenseToken.FirstOrDefaultAsync(x => x.Environment == environment && x.TokenType == tokenType, cancellationToken);
    }

    public async Task RemoveLicenseTokenAsync(LicenseToken licenseToken, CancellationToken cancellationToken)
    {
        await using var context = await _dbContextFactory.CreateDbContextAsync(cancellationToken);
        // Remove attaches the detached entity by its key, so the save deletes that row and throws
        // if no row matches.
        context.LicenseToken.Remove(licenseToken);
        await context.SaveChangesAsync(cancellationToken);
    }
}
