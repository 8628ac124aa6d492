using System.Net;
using Miletra.FluentResults;
using Miletra.Protocols.OT.Common.Model;
using Miletra.Protocols.SiemensS7;
using Miletra.Protocols.SiemensS7.Models;
using Miletra.Protocols.SiemensS7.Series300And400;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

/// <summary>
/// S7-300/400: connect to the CPU (rack 0, first slot from 2 that accepts), read its device info, then (EnableRackConfigScan) its racks and
/// modules, communication modules read through their own rack/slot. A failed rack scan leaves the device info and
/// adds its reasons as warnings.
/// </summary>
internal sealed class SiemensS7Series300And400Scanner(IServiceScopeFactory serviceScopeFactory, ILogger<SiemensS7Series300And400Scanner> logger)
    : ISiemensS7Series300And400Scanner
{
    public Task<Result<SiemensS7DeviceInfo>> Execute(IPAddress ipAddress, CancellationToken cancellationToken) =>
        Execute(ipAddress, SiemensS7Series300And400ScannerSettings.Default, cancellationToken);

    public async Task<Result<SiemensS7DeviceInfo>> Execute(IPAddress ipAddress, SiemensS7Series300And400ScannerSettings settings, CancellationToken cancellationToken)
    {
        try
        {
            var connectionInfo = new ConnectionInfo(ipAddress, settings.Port, TimeSpan.FromSeconds(settings.TimeoutInSeconds),
                settings.Retry, TimeSpan.FromSeconds(settings.DelayInSeconds), settings.LocalIpAddress);

            using var scope = serviceScopeFactory.CreateScope();
            var slotConnector = scope.ServiceProvider.GetRequiredService<ISlotConnector>();
            var deviceInfoProvider = scope.ServiceProvider.GetRequiredService<IDeviceInfoProvider>();
            var rackConfigFetcher = scope.ServiceProvider.GetRequiredService<IRackConfigFetcher>();

            // The CPU sits in rack 0 after the power supply: slot 2, or later behind a wider supply (S7-400); a refused
            // COTP connection moves on to the next slot, as the rack provider's subrack probe does.
            Result connected = Result.Fail(Errors.CotpConnectionNotConfirmed);
            for (ushort slot = 2; slot <= 16 && connected.HasError(e => e.Message == Errors.CotpConnectionNotConfirmed); slot++)
                connected = await slotConnector.ConnectSlotAsync(connectionInfo, RackConfigRules.CreateInstanceFromModuleAddress(0, slot), cancellationToken);
            if (connected.IsFailed)
                return connected.ToResult<SiemensS7DeviceInfo>();

            var deviceInfo = await deviceInfoProvider.FetchDeviceInfoAsync(cancellationToken);
            if (deviceInfo.IsFailed || !settings.EnableRackConfigScan)
                return deviceInfo;

            var racks = await rackConfigFetcher.FetchRackConfigsAsync(connectionInfo, true, deviceInfo.Value.Manufacturer, cancellationToken);
            if (racks.IsSuccess)
                deviceInfo.Value.WithRackConfigs(racks.Value);
            return deviceInfo.WithWarnings(racks.Reasons);
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            logger.LogTrace(ex, "S7-300/400 scan of {Address} failed", ipAddress);
            return Result.Fail(new ExceptionalError("S7-300/400 scan failed", ex));
        }
    }
}
