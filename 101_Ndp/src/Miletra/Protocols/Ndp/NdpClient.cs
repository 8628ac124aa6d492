/*
 * Resolves an IPv6 host to hardware addresses through injected command-line and network lookup
 * clients that are resolved from a fresh DI scope per call. Non-IPv6 targets return an empty set
 * at once, and unless bypassed, targets outside a local subnet are skipped. The command-line
 * client is tried first when allowed; then the network client is tried with per-try timeouts and
 * retries; then the command-line client is queried once more. The first stage that yields any
 * entry ends the lookup, and the scope is disposed when the lookup finishes.
 */
using System.Net.Sockets;

using Miletra.Protocols.Ndp.Commandline;
using Miletra.Protocols.Ndp.Model;
using Miletra.Protocols.Ndp.Networking;

using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace Miletra.Protocols.Ndp;

public sealed class NdpClient : INdpClient {
    private readonly IServiceScopeFactory _serviceScopeFactory;
    private readonly NdpGlobalOptions _options;
    private readonly ILogger<Miletra.Logging.LogSections.Ndp> _logger;

    public NdpClient (IServiceScopeFactory serviceScopeFactory, NdpGlobalOptions options, ILogger<Miletra.Logging.LogSections.Ndp> logger) {
        _serviceScopeFactory = serviceScopeFactory;
        _options = options;
        _logger = logger;
    }

    /// <summary>
    /// Returns a set, so identical records from repeated command-line queries collapse by record
    /// value equality; an empty set means nothing was resolved.
    /// </summary>
    public ValueTask<HashSet<NdpLookupResult>> Lookup (
        NdpLookupTarget target,
        NdpClientSettings? settings = null,
        CancellationToken cancellationToken = default
    ) {
        var results = new HashSet<NdpLookupResult>();

        // This check runs before any scope is created, so the early return needs no disposal.
        if (target.IpAddress.AddressFamily != AddressFamily.InterNetworkV6) {
            _logger.LogDebug("Skipping hosts [{IpAddress}] since it is not an IPv6 address. Ndp will not work.", target.IpAddress);
            return new(results);
        }

        settings ??= NdpClientSettings.Default;
        INdpCommandClient? commandLineClient = null;
        // The scope is created synchronously but is owned by Internal, whose finally disposes it
        // on every exit path, including early returns and exceptions.
        Microsoft.Extensions.DependencyInjection.IServiceScope scope = _serviceScopeFactory.CreateScope();

        async ValueTask<HashSet<NdpLookupResult>> Internal () {
            try {
                // When command-line use is disabled, commandLineClient stays null and both
                // command-line stages below are skipped.
                if (_options.AllowCommandline) {
                    commandLineClient = scope.ServiceProvider.GetRequiredService<INdpCommandClient>();
                }
                INetworkNdpClient networkClient
                    = scope.ServiceProvider.GetRequiredService<INetworkNdpClient>();

                var networkInterfaceCache = scope.ServiceProvider
                    .GetRequiredService<NetworkInterfaceCache.INetworkInterfaceCache>();

                // The subnet test depends on the target's network namespace as well as its
                // address.
                if (!_options.BypassSameSubnetCheck
                    && !networkInterfaceCache.IsInSameSubnet(target.IpAddress, target.NetworkNamespace)) {
                    _logger.LogDebug("Skipping host [{IpAddress}] since the IP-address is not in the same subnet.", target.IpAddress);
                    return results;
                }

                try {
                    if (commandLineClient is not null) {
                        _logger.LogDebug("Performing a NDP command-line lookup on host [{Target}]", target);

                        var commandResult = await commandLineClient.Lookup(target, settings, cancellationToken)
                            .ConfigureAwait(false);

                        foreach (var entry in commandResult) {
                            results.Add(entry);
                        }

                        // A non-empty command-line answer ends the lookup here, so the network
                        // stage only runs when the first query found nothing.
                        if (results.Count > 0) {
                            return results;
                        }
                    }

                    // Cancellation is checked between stages so a cancelled call does not begin a
                    // further lookup.
                    cancellationToken.ThrowIfCancellationRequested();

                    _logger.LogDebug("Performing a NDP network lookup on host [{Target}]", target);
                    var networkResult = await PerformNetworkNdpLookup(target, settings, networkClient, cancellationToken)
                        .ConfigureAwait(false);

                    if (networkResult is not null) {
                        results.Add(networkResult);
                    }

                    if (results.Count > 0) {
                        return results;
                    }

                    cancellationToken.ThrowIfCancellationRequested();

                    // Reached only when both earlier stages produced nothing; whatever this second
                    // query returns is the final result, even if empty.
                    if (commandLineClient is not null) {
                        _logger.LogDebug("Performing a NDP command-line lookup on host [{Target}]", target);
                        var commandResult = await commandLineClient.Lookup(target, settings, cancellationToken)
                            .ConfigureAwait(false);

                        foreach (var entry in commandResult) {
                            results.Add(entry);
                        }
                    }
                } catch (Exception e) when (e is not OperationCanceledException) {
                    _logger.LogDebug(e, "Failed to lookup host [{Target}]: {FailureMessage}", target, e.GetBaseException().Message);
                }

                return results;
            } finally {
                scope.Dispose();
            }
        }

        return Internal();
    }

    /// <summary>
    /// Returns the first non-null result, or null once all tries are used up.
    /// </summary>
    private async Task<NdpLookupResult?> PerformNetworkNdpLookup (NdpLookupTarget target, NdpClientSettings settings, INetworkNdpClient client, CancellationToken cancellationToken) {
        var tryCount = 0;

        // The loop makes NumberOfRetries + 1 tries; with the defaults (1 retry, 1000 ms) that is
        // two tries of up to one second each, with one 100 ms pause between them.
        while (tryCount <= settings.NumberOfRetries) {
            cancellationToken.ThrowIfCancellationRequested();

            try {
                var function = ValueTask<NdpLookupResult?> (CancellationToken tryCancellationToken)
                        => client.Lookup(target, tryCancellationToken);
                // The per-try timeout is applied to each call separately, while cancellationToken
                // still governs the whole lookup.
                var lookupTask = Miletra.Timeout.TimeoutHelper.ExecuteAsyncWithTimeout(function, settings.TimeoutInMillisecondsPerTry, cancellationToken);

                var result = await lookupTask;

                if (result is not null) {
                    return result;
                }
            } catch (TimeoutException) {
                _logger.LogDebug("The operation on NDP lookup host {Target} timed out. Retrying.");
            } catch (Exception e) when (e is not OperationCanceledException) {
                _logger.LogDebug("Failed to lookup host [{Target}]: {FailureMessage}", target, e.GetBaseException().Message);
            }

            // No pause is added after the final try, so a failed lookup returns without extra
            // delay.
            if (tryCount < settings.NumberOfRetries) {
                await Task.Delay(100, cancellationToken).ConfigureAwait(false);
            }
            tryCount++;
        }
        return null;
    }
}
