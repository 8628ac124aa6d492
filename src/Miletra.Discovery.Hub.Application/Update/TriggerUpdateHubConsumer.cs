// Missing product code: the consumer of "trigger-update-hub" (219's TriggerUpdateHubCommand). It raises the update flag
// (223's IUpdateTriggerStateManager, a flag file); the hub's update check sees it and runs the update.
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Hub.Application.Contracts.Update;
using Miletra.Discovery.Update.Common;

namespace Miletra.Discovery.Hub.Application.Update;

public class TriggerUpdateHubConsumer(IUpdateTriggerStateManager updateTriggerStateManager) : Consumer<TriggerUpdateHubCommand>
{
    protected override Task<Result> Consume(TriggerUpdateHubCommand message, CancellationToken cancellationToken) =>
        Task.FromResult(updateTriggerStateManager.SetUpdateRequired());
}
