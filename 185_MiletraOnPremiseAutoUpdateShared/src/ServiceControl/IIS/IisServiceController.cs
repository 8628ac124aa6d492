/*
 * Wraps one IIS site as a service controller. Status is mapped from the site's state. Start and
 * Stop issue the site command, commit through a ServerManager, then poll until the site reaches
 * the wanted state. Polling checks every 250 ms and gives up after five minutes unless a timeout
 * is passed, which neither Start nor Stop does. Both operations log any exception and turn it into
 * a failed Result, so callers only need to inspect the Result.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using FluentResults;
using Microsoft.Extensions.Logging;
using Microsoft.Web.Administration;

namespace Miletra.OnPremise.AutoUpdate.Shared.ServiceControl.IIS;

public class IisServiceController : IServiceController
{
    private readonly Site _site;
    private readonly ILogger<IisServiceController> _logger;

    public IisServiceController(Site site, ILogger<IisServiceController> logger)
    {
        _site = site;
        _logger = logger;
    }

    [DebuggerDisplay("{ServiceName}")]
    public string ServiceName => _site.Name;

    public ServiceStatus Status
    {
        // Only Started and Stopped map to definite statuses; transitional states such as Starting
        // or Stopping report Unknown, which keeps the wait loop polling.
        get => _site.State switch
        {
            // https://learn.microsoft.com/en-us/dotnet/api/microsoft.web.administration.objectstate
            ObjectState.Started => ServiceStatus.Running,
            ObjectState.Stopped => ServiceStatus.Stopped,
            _ => ServiceStatus.Unknown
        };
    }

    public async Task<Result> Start(CancellationToken cancellationToken = default)
    {
        using ServerManager serverManager = new ServerManager();
        try
        {
            _site.Start();
            serverManager.CommitChanges();
            var result = await WaitForStatusAsync(ServiceStatus.Running, cancellationToken);
            return result.IsFailed ? result : Result.Ok();
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Failed to start service {@Service}.", ServiceName);
            return Result.Fail("Failed to start service.");
        }
    }

    public async Task<Result> Stop(CancellationToken cancellationToken = default)
    {
        using ServerManager serverManager = new ServerManager();
        try
        {
            _site.Stop();
            serverManager.CommitChanges();

            var result = await WaitForStatusAsync(ServiceStatus.Stopped, cancellationToken);
            return result.IsFailed ? result : Result.Ok();
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Failed to stop service {@Service}.", ServiceName);
            return Result.Fail("Failed to stop service.");
        }
    }

    private async Task<Result> WaitForStatusAsync(ServiceStatus desiredStatus, CancellationToken cancellationToken, TimeSpan timeout = default)
    {
        var utcNow = DateTime.UtcNow;
        // A zero TimeSpan equals default, so passing zero also means five minutes.
        if (timeout == default)
        {
            timeout = TimeSpan.FromMinutes(5);
        }

        // Cancellation seen here ends the loop without throwing, but if the token fires during
        // Task.Delay that call throws, and the callers' catch turns it into a failure.
        while (Status != desiredStatus && !cancellationToken.IsCancellationRequested)
        {
            if (DateTime.UtcNow - utcNow > timeout)
            {
                return Result.Fail($"Failed to wait for '{ServiceName}' to change status to '{desiredStatus}'.");
            }

            await Task.Delay(250, cancellationToken).ConfigureAwait(false);
        }

        return cancellationToken.IsCancellationRequested ? Result.Fail("Operation was cancelled.") : Result.Ok();
    }
}
