/*
 * Adds polling waits to ServiceController. The single-status wait delegates to the any-status
 * wait. That wait refreshes the cached status, then checks it every 250 ms until it matches one of
 * the wanted values, the timeout passes, or the token is cancelled.
 */
using System.Runtime.Versioning;
using System.ServiceProcess;
using FluentResults;

namespace Miletra.OnPremise.AutoUpdate.Shared.ServiceControl.Windows;

[SupportedOSPlatform("windows")]
public static class WindowsServiceControllerExtensions
{
    public static Task<Result> WaitForStatusAsync(this ServiceController serviceController, ServiceControllerStatus desiredStatus, TimeSpan timeout = default, CancellationToken cancellationToken = default)
    {
        return serviceController.WaitForAnyStatusAsync([desiredStatus], timeout, cancellationToken);
    }

    public static async Task<Result> WaitForAnyStatusAsync(this ServiceController serviceController, IReadOnlyCollection<ServiceControllerStatus> desiredStatuses, TimeSpan timeout = default, CancellationToken cancellationToken = default)
    {
        var utcNow = DateTime.UtcNow;
        // A default or zero timeout becomes five minutes.
        if (timeout == default)
        {
            timeout = TimeSpan.FromMinutes(5);
        }

        serviceController.Refresh();
        // Cancellation seen at this check returns a failed Result, but cancellation during
        // Task.Delay throws instead, so callers must handle both.
        while (!desiredStatuses.Contains(serviceController.Status) && !cancellationToken.IsCancellationRequested)
        {
            if (DateTime.UtcNow - utcNow > timeout)
            {
                return Result.Fail($"Failed to wait for '{serviceController.ServiceName}' to change status to '{string.Join("' or '", desiredStatuses)}'.");
            }

            await Task.Delay(250, cancellationToken).ConfigureAwait(false);
            serviceController.Refresh();
        }

        return cancellationToken.IsCancellationRequested ? Result.Fail("Operation was cancelled.") : Result.Ok();
    }
}
