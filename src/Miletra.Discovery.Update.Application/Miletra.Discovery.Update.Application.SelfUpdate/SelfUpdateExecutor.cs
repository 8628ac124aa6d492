// Missing product code (Miletra.Discovery.Update.Application.SelfUpdate): what ExecuteSelfUpdate hands over to once the
// updater's own files are in place. It runs the update of the component as the updater does: prerequisites, stop the
// service, backup, install, start, and the rollback when the install or the start fails (223's ServiceUpdateManager).
using Miletra.Discovery.Communication.CommunicationMessages;
using Miletra.Discovery.Update.Common;

namespace Miletra.Discovery.Update.Application.SelfUpdate;

public interface ISelfUpdateExecutor
{
    Task<Result> StartSelfUpdate(UpdateInfo updateInfo, CancellationToken cancellationToken);
}

public class SelfUpdateExecutor(IServiceUpdateManager serviceUpdateManager) : ISelfUpdateExecutor
{
    public async Task<Result> StartSelfUpdate(UpdateInfo updateInfo, CancellationToken cancellationToken) =>
        (await serviceUpdateManager.UpdateService(updateInfo, isFinalComponent: true)).ToResult();
}
