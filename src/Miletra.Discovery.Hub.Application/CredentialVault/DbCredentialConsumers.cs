// Missing product code: consumers of the stored scan credentials (add-or-update-db-credential, get-all-db-credentials).
// Properties are kept as the credential brings them; a cloud credential's values are not visible to the hub, so its
// update keeps the stored ones.
using Microsoft.EntityFrameworkCore;
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Hub.Application.Contracts.CredentialVault;
using Miletra.Discovery.Hub.Persistence;
using Miletra.Discovery.Model.Scan;

namespace Miletra.Discovery.Hub.Application.CredentialVault;

public class AddOrUpdateDbCredentialConsumer(HubContext dbContext) : Consumer<AddOrUpdateDbCredentialCommand>
{
    protected override async Task<Result> Consume(AddOrUpdateDbCredentialCommand message, CancellationToken cancellationToken)
    {
        var credential = message.UpdatedOrNewScanCredential;
        if (credential is null || string.IsNullOrWhiteSpace(credential.Name))
            return Result.Fail("A credential needs a name");
        if (await dbContext.ScanCredentials.AnyAsync(c => c.Name == credential.Name && c.Id != credential.Id, cancellationToken))
            return Result.Fail($"A credential named '{credential.Name}' already exists");

        var stored = await dbContext.ScanCredentials.SingleOrDefaultAsync(c => c.Id == credential.Id, cancellationToken);
        if (message.IsNewCredential)
        {
            if (stored is not null)
                return Result.Fail("The credential already exists");
            if (!message.IsCloudCredential && string.IsNullOrEmpty(credential.Properties))
                return Result.Fail("A new credential needs its properties");
            if (credential.Id == Guid.Empty)
                credential.Id = Guid.NewGuid();
            credential.Properties ??= "";
            dbContext.ScanCredentials.Add(credential);
        }
        else
        {
            if (stored is null)
                return Result.Fail("Credential not found");
            stored.Name = credential.Name;
            stored.CredentialTypes = credential.CredentialTypes;
            stored.CredentialVaultMetaData = credential.CredentialVaultMetaData;
            stored.CloudId = credential.CloudId;
            if (!message.IsCloudCredential && !string.IsNullOrEmpty(credential.Properties))
                stored.Properties = credential.Properties;
        }
        await dbContext.SaveChangesAsync(cancellationToken);
        return Result.Ok();
    }
}

public class GetAllDbCredentialsConsumer(HubContext dbContext) : Consumer<GetAllDbCredentialsQuery, List<DbCredential>>
{
    /// <summary>All credentials, or those of any of the given types.</summary>
    protected override async Task<Result<List<DbCredential>>> Consume(GetAllDbCredentialsQuery message, CancellationToken cancellationToken)
    {
        var query = dbContext.ScanCredentials.AsNoTracking().Include(c => c.Tags).AsQueryable();
        if (message.Types is { } types)
            query = query.Where(c => (c.CredentialTypes & types) != 0);
        return Result.Ok(await query.OrderBy(c => c.Name).ToListAsync(cancellationToken));
    }
}
