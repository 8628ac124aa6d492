/*
 * Adapts a Windows service to the service-controller interface, mapping only Stopped and Running
 * to definite statuses and every other state to Unknown. Start sends the start command and waits
 * for Running. Stop refreshes the status and returns early if the service is already stopped. It
 * waits out a pending start, then requests the stop and waits for Stopped. Win32 error codes
 * inside InvalidOperationException let 'not active' and 'cannot accept control' count as harmless
 * races rather than failures.
 */
using System.Diagnostics;
using System.Runtime.Versioning;
using System.ServiceProcess;
using FluentResults;
using Microsoft.Extensions.Logging;

namespace Miletra.OnPremise.AutoUpdate.Shared.ServiceControl.Windows;

[SupportedOSPlatform("windows")]
public class WindowsServiceController : IServiceController
{
    private readonly ServiceController _serviceController;
    private readonly ILogger<WindowsServiceController> _logger;

    public WindowsServiceController(ServiceController serviceController, ILogger<WindowsServiceController> logger)
    {
        _serviceController = serviceController;
        _logger = logger;
    }

    /// <summary>
    /// These are compared against the NativeErrorCode of the Win32Exception wrapped in
    /// InvalidOperationException by the two helpers at the bottom.
    /// </summary>
    private const int ErrorServiceCannotAcceptControl = 1061;
    private const int ErrorServiceNotActive = 1062;

    [DebuggerDisplay("{ServiceName}")]
    public string ServiceName => _serviceController.ServiceName;

    public ServiceStatus Status
    {
        get => _serviceController.Status switch
        {
            ServiceControllerStatus.Stopped => ServiceStatus.Stopped,
            ServiceControllerStatus.Running => ServiceStatus.Running,
            _ => ServiceStatus.Unknown
        };
    }

    public async Task<Result> Start(CancellationToken cancellationToken = default)
    {
        try
        {
            _logger.LogDebug("Starting service {@Service}.", ServiceName);
            // Any exception from Start is returned as a failed Result carrying its message and is
            // not logged.
            _serviceController.Start();
            var result = await _serviceController.WaitForStatusAsync(ServiceControllerStatus.Running, cancellationToken: cancellationToken);
            if (result.IsFailed)
            {
                _logger.LogDebug("Failed to start service {@Service}.", ServiceName);
                return result;
            }

            _logger.LogDebug("Started service {@Service}.", ServiceName);
            return Result.Ok();
        }
        catch (Exception e)
        {
            return Result.Fail(e.Message);
        }
    }

    public async Task<Result> Stop(CancellationToken cancellationToken = default)
    {
        try
        {
            _logger.LogDebug("Stopping service {@Service}.", ServiceName);
            // Refresh is needed because ServiceController caches Status; without it the checks
            // below could see a stale value.
            _serviceController.Refresh();

            if (_serviceController.Status == ServiceControllerStatus.Stopped)
            {
                _logger.LogDebug("ComponentType {@Service} was not running.", ServiceName);
                return Result.Ok();
            }

            // While starting, the service is first allowed to settle into Running or Stopped; if
            // it settled as Stopped there is nothing left to stop.
            if (_serviceController.Status == ServiceControllerStatus.StartPending)
            {
                var pendingResult = await _serviceController.WaitForAnyStatusAsync(
                    [ServiceControllerStatus.Running, ServiceControllerStatus.Stopped],
                    cancellationToken: cancellationToken);
                if (pendingResult.IsFailed)
                {
                    _logger.LogError("Service {@Service} is still starting, so it can't be stopped. {Reasons}", ServiceName, pendingResult.Reasons);
                    return Result.Fail($"Service {ServiceName} did not stop, because it did not finish starting: {string.Join(",", pendingResult.Reasons.Select(x => x.Message))}");
                }

                if (_serviceController.Status == ServiceControllerStatus.Stopped)
                {
                    _logger.LogDebug("ComponentType {@Service} stopped while it was starting.", ServiceName);
                    return Result.Ok();
                }
            }

            // RequestStop skips sending a stop when the service is already stopped or stopping, so
            // the wait below covers both a fresh request and an earlier one.
            RequestStop();

            var result = await _serviceController.WaitForStatusAsync(ServiceControllerStatus.Stopped, cancellationToken: cancellationToken);
            if (result.IsFailed)
            {
                _logger.LogError("Service {@Service} did not stop. {Reasons}", ServiceName, result.Reasons);
                return Result.Fail($"Service {ServiceName} did not stop: {string.Join(",", result.Reasons.Select(x => x.Message))}");
            }

            // The extra ten seconds after Stopped is reported honours the token; cancellation
            // there throws and is caught as a generic stop failure.
            await Task.Delay(TimeSpan.FromSeconds(10), cancellationToken);
            _logger.LogDebug("Stopped service {@Service}.", ServiceName);
            return Result.Ok();
        }
        catch (InvalidOperationException exception) when (IsServiceNotRunning(exception))
        {
            _logger.LogDebug("ComponentType {@Service} was not running.", ServiceName);
            return Result.Ok();
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Unable to stop service {@Service}.", ServiceName);
            return Result.Fail($"Unable to stop service {ServiceName}.");
        }
    }

    private void RequestStop()
    {
        // Relies on the status read by the earlier Refresh or wait in Stop; no new Refresh is done
        // before this check.
        var status = _serviceController.Status;
        if (status == ServiceControllerStatus.Stopped || status == ServiceControllerStatus.StopPending)
        {
            return;
        }

        try
        {
            _serviceController.Stop();
        }
        catch (InvalidOperationException exception) when (IsStopInProgress(exception))
        {
            _serviceController.Refresh();
            status = _serviceController.Status;
            if (status == ServiceControllerStatus.Stopped || status == ServiceControllerStatus.StopPending)
            {
                // Another caller (or a concurrent update attempt) already
                // requested the stop. Awaiting the status below would still
                // make progress, so suppress the exception here.
                return;
            }

            throw;
        }
    }

    /// <summary>
    /// Returns true only when the inner exception is a Win32Exception with the 'service not active'
    /// code; any other inner exception or code gives false.
    /// </summary>
    internal static bool IsServiceNotRunning(InvalidOperationException exception)
        => exception.InnerException is System.ComponentModel.Win32Exception win32Exception
           && win32Exception.NativeErrorCode == ErrorServiceNotActive;

    internal static bool IsStopInProgress(InvalidOperationException exception)
        => exception.InnerException is System.ComponentModel.Win32Exception win32Exception
           && win32Exception.NativeErrorCode == ErrorServiceCannotAcceptControl;
}
