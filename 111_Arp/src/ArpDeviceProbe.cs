/*
 * Looks up one IP address through an IArpClient and turns the first answer into a TargetInfo
 * holding the IP, MAC and device name. The scanner settings are clamped into the ARP client's byte
 * and ushort limits before the lookup. An empty answer or any exception other than cancellation
 * becomes a failed Result, while cancellation reaches the caller.
 */
using System;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Miletra.FluentResults;
using Miletra.MacTools;
using Miletra.Protocols.Abstractions.Interfaces;
using Miletra.Protocols.Abstractions.Models;
using Miletra.Protocols.Arp;
using Microsoft.Extensions.Logging;

internal sealed class ArpDeviceProbe : IDeviceProbe
{
    private readonly IArpClient _arpClient;
    private readonly ILogger<ArpDeviceProbe> _logger;
    
    public ArpDeviceProbe(IArpClient arpClient, ILogger<ArpDeviceProbe> logger)
    {
        _arpClient = arpClient;
        _logger = logger;
    }
    
    public async Task<Result<TargetInfo>> ProbeAsync(IPAddress address, ScannerSettings settings, CancellationToken cancellationToken)
    {
        try
        {
            var arpLookupTarget = new ArpLookupTarget(address, null, null, null, null);

            var arpClientSettings = CreateArpClientSettings(settings);
            var response = await _arpClient.Lookup(
                arpLookupTarget,
                arpClientSettings,
                cancellationToken).ConfigureAwait(false);

            // An empty response list becomes a failure here, so First() below never runs on an
            // empty sequence; when several entries come back, only the first is used.
            if (response.Count is 0)
            {
                return Result.Fail<TargetInfo>($"Unable to probe {address}");
            }
            
            var arp = response.First();
            return Result.Ok(
                new TargetInfo
                {
                    IpAddress = address,
                    MacAddress = MacAddress.FromPhysicalAddress(arp.MacAddress),
                    DeviceName = arp.DeviceName
                });
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            // GetBaseException gives the innermost exception's message, which is both logged at
            // debug level and put into the failed Result.
            var errorMessage = ex.GetBaseException().Message;
            _logger.LogDebug(ex, "[ArpDeviceProbe] [{IpAddress}]: Could not probe. Error: {Error}", address, errorMessage);
            return Result.Fail<TargetInfo>($"Unable to probe {address}: {errorMessage}");
        }
    }
    
    
    private static ArpClientSettings CreateArpClientSettings(ScannerSettings settings)
    {
        // Out-of-range values are clamped instead of wrapping on the narrowing cast: a Retry of
        // 300 becomes 255 retries, and a 90-second timeout (90000 ms) becomes 65535 ms; negative
        // values become 0. The command-line timeout is fixed at 2000 ms whatever the settings say.
        return new ArpClientSettings(
            NumberOfRetries: (byte)Math.Clamp((int)settings.Retry, byte.MinValue, byte.MaxValue),
            TimeoutInMillisecondsPerTry: (ushort)Math.Clamp((int)settings.Timeout.TotalMilliseconds, ushort.MinValue, ushort.MaxValue),
            CommandLineTimeoutInMilliseconds: (ushort)2000);
    }
}
