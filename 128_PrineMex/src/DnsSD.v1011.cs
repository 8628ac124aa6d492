/*
 * Runs one multicast DNS-SD discovery sweep when invoked and stores each successful device
 * response in the results cache under the device's IP address. The asynchronous query is awaited
 * synchronously, so the calling thread blocks until the query finishes or the token cancels it.
 * Errors from the sweep are logged rather than rethrown. Cancellation is logged at debug level and
 * other failures at warning level.
 */
using Miletra.Protocols.DnsSd;
using Miletra.Protocols.DnsSd.Model;
using Miletra.Logging.LogSections;
using Microsoft.Extensions.Logging;

using System;
using System.Collections.Generic;
using System.Threading;

internal sealed class DnsSdSweepJob : ICancelableWorker
{
    internal static readonly System.TimeSpan CacheLifetime = System.TimeSpan.FromMinutes(20);

    private readonly IDnsSdClient _dnsSdClient;
    private readonly IDnsSdScanner _dnsSdResultsCache;
    private readonly ILogger<DnsSd> _logger;
    public DnsSdSweepJob(IDnsSdClient dnsSdClient, IDnsSdScanner dnsSdResultsCache, ILogger<DnsSd> logger)
    {
        _dnsSdClient = dnsSdClient;
        _dnsSdResultsCache = dnsSdResultsCache;
        _logger = logger;
    }

    public void HandleCancellation(CancellationToken stopRequestToken)
    {
        try
        {
            IDictionary<DeviceKey, DnsSdScanData> multicastResponses = _dnsSdClient
                .GetDevicesViaMulticast(nicFilters: null, DnsSdClientMulticastSettings.Default, stopRequestToken)
                .GetAwaiter()
                .GetResult();

            int cachedCount = 0;
            foreach (KeyValuePair<DeviceKey, DnsSdScanData> data in multicastResponses)
            {
                // Unsuccessful responses count toward the logged total but are not cached.
                if (!data.Value.Success)
                {
                    continue;
                }

                _dnsSdResultsCache.StoreDnsSdData(data.Key.IpAddress, data.Value);
                cachedCount++;
            }

            _logger.LogDebug("mDNS multicast sweep cached {CachedCount} of {ResponseCount} responses", cachedCount, multicastResponses.Count);
        }
        catch (OperationCanceledException)
        {
            _logger.LogDebug("mDNS multicast sweep was cancelled");
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "Error during mDNS multicast sweep: {ErrorMessage}", ex.Message);
        }
    }
}
