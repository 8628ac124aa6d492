// Missing product code: consumers of the OT protocol settings (get-all-ot-protocols, update-protocol). A config belongs to
// the protocol of its name (disabled OT protocols are hidden by the context's filter); saving a config makes the context
// publish its ProtocolConfig events.
using Microsoft.EntityFrameworkCore;
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Hub.Application.Contracts.Protocols;
using Miletra.Discovery.Hub.Persistence;
using Miletra.Discovery.Model.OT;

namespace Miletra.Discovery.Hub.Application.Protocols;

public class GetOTProtocolConfigsConsumer(HubContext dbContext) : Consumer<GetOTProtocolConfigsQuery, IEnumerable<ProtocolConfig>>
{
    protected override async Task<Result<IEnumerable<ProtocolConfig>>> Consume(GetOTProtocolConfigsQuery message, CancellationToken cancellationToken)
    {
        var names = dbContext.Protocols.Where(p => p.Configurable == message.IsConfigurable).Select(p => p.Name);
        return Result.Ok<IEnumerable<ProtocolConfig>>(await dbContext.ProtocolConfigs.AsNoTracking()
            .Where(c => names.Contains(c.Name)).OrderBy(c => c.Name).ToListAsync(cancellationToken));
    }
}

public class UpdateProtocolConfigConsumer(HubContext dbContext) : Consumer<UpdateProtocolConfigCommand>
{
    protected override async Task<Result> Consume(UpdateProtocolConfigCommand message, CancellationToken cancellationToken)
    {
        var config = message.ProtocolConfig;
        if (config is null)
            return Result.Fail("No protocol config");
        var stored = await dbContext.ProtocolConfigs.SingleOrDefaultAsync(c => c.Id == config.Id, cancellationToken);
        if (stored is null)
            return Result.Fail("Protocol config not found");
        stored.Enabled = config.Enabled;
        stored.Port = config.Port;
        await dbContext.SaveChangesAsync(cancellationToken);
        return Result.Ok();
    }
}
