/*
 * Handles a command to update the Discovery service itself. It picks the Discovery entry from the
 * update's sub-components and checks its prerequisites. It then runs the update service, reports a
 * PreExecScript progress status and hands off to the self-update executor. A failed prerequisite
 * check or update call returns its result right away, so the later steps do not run.
 */
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Communication.CommunicationMessages;
using Miletra.Discovery.Communication.Update;
using Miletra.Discovery.Update.Application.SelfUpdate;
using Miletra.Discovery.Update.Common;
using Microsoft.Extensions.Logging;

namespace Miletra.Discovery.Update.Application.Consumers;

public class ExecuteSelfUpdate : Consumer<ExecuteSelfUpdate.Command>
{
    private readonly ILogger<ExecuteSelfUpdate> _logger;
    private readonly IUpdateStatusService _updateStatusService;
    private readonly IUpdateService _updateService;
    private readonly IServiceUpdateManager _serviceUpdateManager;
    private readonly ISelfUpdateExecutor _selfUpdateExecutor;

    public ExecuteSelfUpdate(
        ILogger<ExecuteSelfUpdate> logger,
        IUpdateStatusService updateStatusService,
        IUpdateService updateService,
        IServiceUpdateManager serviceUpdateManager,
        ISelfUpdateExecutor selfUpdateExecutor
    )
    {
        _logger = logger;
        _updateStatusService = updateStatusService;
        _updateService = updateService;
        _serviceUpdateManager = serviceUpdateManager;
        _selfUpdateExecutor = selfUpdateExecutor;
    }

    protected override async Task<global::FluentResults.Result> Consume(
        Command message,
        CancellationToken cancellationToken
    )
    {
        var updateInfo = message.UpdateInfo;

        // A null sub-component list fails early with a result. An empty list passes this check and
        // reaches the First call below.
        if (updateInfo.SubComponents == null)
        {
            _logger.LogDebug("Sub component is not found");
            return global::FluentResults.Result.Fail("Sub component is not found");
        }

        // First throws when no sub-component has the Discovery type, instead of returning a failed
        // result. If several match, the first one is used.
        var selfUpdateInfo = updateInfo.SubComponents.First(x =>
            x.Component.ComponentType == Miletra.Discovery.Common.Components.ComponentType.Discovery
        );

        var result = await _serviceUpdateManager.CheckPrerequisites(selfUpdateInfo);

        if (result.IsFailed)
        {
            _logger.LogWarning("Self update prerequisites failed {Result}", result);
            return result;
        }

        _logger.LogDebug("Starting self update");

        // The source comes from the Discovery sub-component, but the target component comes from
        // the parent update info.
        var update = _updateService.Update(selfUpdateInfo.Source, updateInfo.Component);

        if (update.IsFailed)
        {
            return update;
        }

        var updateProgress = new UpdateProgress(
            updateInfo.Component.ComponentId,
            UpdateStatus.PreExecScript
        );

        // Progress is reported only after the update call succeeds, and before the executor
        // starts.
        await _updateStatusService.ReportUpdate(updateProgress);

        // The executor gets the whole update info, not just the Discovery entry. Its result
        // becomes the consumer's result.
        return await _selfUpdateExecutor.StartSelfUpdate(updateInfo, cancellationToken);
    }

    public record Command(UpdateInfo UpdateInfo);
}
