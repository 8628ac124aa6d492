/*
 * Reads and stamps cloud messages. Each method creates its own short-lived context from the
 * factory and disposes it before returning, so entities passed in or returned are never tracked
 * between calls. GetRevertMigration finds an open revert-migration message. Started and Ended
 * write the database time onto the given message and save the whole entity back. Once Ended is
 * set, GetRevertMigration no longer returns that message.
 */
using Microsoft.EntityFrameworkCore;
using Miletra.OnPremise.AutoUpdate.Domain;
using Miletra.OnPremise.AutoUpdate.Enum;
using Miletra.OnPremise.AutoUpdate.IBL.Helper;
using Miletra.OnPremise.AutoUpdate.IPersistence;

namespace Miletra.OnPremise.AutoUpdate.Persistence;

internal class CloudMessageRepository(
    IDbContextFactory<AutoUpdateContext> dbContextFactory,
    IDateTimeService dateTimeService
) : ICloudMessageRepository
{
    private IDbContextFactory<AutoUpdateContext> _dbContextFactory = dbContextFactory;

    private IDateTimeService _dateTimeService = dateTimeService;

    public async Task<CloudMessage?> GetRevertMigration(CancellationToken cancellationToken)
    {
        AutoUpdateContext context = await _dbContextFactory.CreateDbContextAsync(cancellationToken);
        await using (context)
        {
            // Loads every matching open message before picking one. With no ordering, which row
            // comes first when several are open is left to the database.
            List<CloudMessage> cloudMessages = await (
                from x in context.CloudMessage
                where x.CloudMessageType == CloudMessageType.RevertMigration
                    && !x.Ended.HasValue
                select x
            ).ToListAsync(cancellationToken);
            // Returns null when no revert-migration message is open.
            return cloudMessages.FirstOrDefault();
        }
    }

    public async Task Started(CloudMessage cloudMessage, CancellationToken cancellationToken)
    {
        AutoUpdateContext context = await _dbContextFactory.CreateDbContextAsync(cancellationToken);
        await using (context)
        {
            // The caller's object is changed as well, so it reflects the new Started value after
            // the call.
            cloudMessage.Started = _dateTimeService.GetDatabaseDateTime();
            // Update attaches the detached entity with all properties marked modified, so every
            // column is written from this object, not just Started.
            context.CloudMessage.Update(cloudMessage);
            await context.SaveChangesAsync(cancellationToken);
        }
    }

    public async Task Ended(CloudMessage cloudMessage, CancellationToken cancellationToken)
    {
        AutoUpdateContext context = await _dbContextFactory.CreateDbContextAsync(cancellationToken);
        await using (context)
        {
            // Setting Ended is what removes this message from GetRevertMigration's results.
            cloudMessage.Ended = _dateTimeService.GetDatabaseDateTime();
            context.CloudMessage.Update(cloudMessage);
            await context.SaveChangesAsync(cancellationToken);
        }
    }
}
