/*
 * Resolves an IPv4 address to ARP responses through up to three stages: a command-line scan
 * through IArpScanner when the global options allow it, then a direct ARP request retried under a
 * per-try timeout, then a second command-line scan. Each Lookup call takes its scanner, target
 * lookup and interface cache from a fresh DI scope that is disposed when the call ends. A target
 * outside every local subnet is dropped unless the global options bypass that check. When
 * bypassed, an outgoing interface is chosen for the target first. GetIpInfo skips the target
 * entirely and runs only a command-line scan.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Miletra.FluentResults;
using Miletra.Logging;
using Miletra.NetworkInterfaceCache;
using Miletra.NetworkInterfaces;
using Miletra.Protocols.Arp;
using Miletra.Protocols.Arp.Model;
using Miletra.Timeout;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

[ExcludeFromCodeCoverage]
internal sealed class ArpClient : IArpClient
{
    private readonly IServiceScopeFactory _serviceScopeFactory;
    private readonly INetworkInterfaceService _networkInterfaceService;
    /// <summary>
    /// Read on every call: AllowCommandline gates both command-line stages and GetIpInfo, and
    /// BypassSameSubnetCheck lets off-subnet targets through.
    /// </summary>
    private readonly ArpGlobalOptions _globalOptions;
    private readonly ILogger<LogSections.Arp> _logger;

    public ArpClient(
        IServiceScopeFactory serviceScopeFactory,
        INetworkInterfaceService networkInterfaceService,
        ArpGlobalOptions globalOptions,
        ILogger<LogSections.Arp> logger)
    {
        _serviceScopeFactory = serviceScopeFactory;
        _networkInterfaceService = networkInterfaceService;
        _globalOptions = globalOptions;
        _logger = logger;
    }

    public async Task<HashSet<ArpLookupResponse>> Lookup(
        ArpLookupTarget target,
        ArpClientSettings? clientSettings = null,
        CancellationToken cancellationToken = default)
    {
        // ARP resolves IPv4 addresses only, so any other address family returns an empty set
        // before a scope is opened.
        if (target.IpAddress.AddressFamily != AddressFamily.InterNetwork)
        {
            _logger.LogInformation("IP address {IPAddress} is not IPv4 address", target.IpAddress);
            return new HashSet<ArpLookupResponse>();
        }

        using var scope = _serviceScopeFactory.CreateScope();

        // Stays null when command-line use is disabled, and both command-line stages test it, so
        // then only the direct ARP request runs.
        var cmdExecutor = _globalOptions.AllowCommandline
            ? scope.ServiceProvider.GetRequiredService<IArpScanner>()
            : null;

        var targetLookup = scope.ServiceProvider.GetRequiredService<IArpTargetLookup>();
        var networkInterfaceCache = scope.ServiceProvider.GetRequiredService<INetworkInterfaceCache>();

        // A set, so responses that compare equal collapse into one entry.
        var arpLookupResponses = new HashSet<ArpLookupResponse>();
        // Set by the first command-line stage and reused by the retry stage; both need a non-null
        // cmdExecutor, so it is assigned before the retry reads it.
        ArpNetworkInterfaceFilter? discovererNic = null;

        clientSettings ??= ArpClientSettings.Default;

        var bypassSameSubnetCheck = _globalOptions.BypassSameSubnetCheck;
        // Computed even when the check is bypassed, because the result also decides below whether
        // an outgoing interface must be picked.
        var isInSameSubnet = networkInterfaceCache.IsInSameSubnet(
            target.IpAddress,
            target.NetworkNamespace);

        if (!bypassSameSubnetCheck && !isInSameSubnet)
        {
            _logger.LogDebug(
                "IP address {IPAddress} is not in the same subnet as any of the interfaces for namespace {NetworkNamespace}",
                target.IpAddress,
                target.NetworkNamespace);
            return arpLookupResponses;
        }

        // Reached for an off-subnet target only when the bypass is on, so the target gets an
        // explicit outgoing interface index unless it already names one.
        if (!isInSameSubnet)
        {
            //First update the target nic index so it uses the correct interface
            target = AddOutgoingNicIndexAtTarget(target);
        }

        try
        {
            if (cmdExecutor != null)
            {
                _logger.LogDebug("Attempting lookup via commandline for IP {@Target}", target);

                discovererNic = target.ToArpFilter();
                var result = await cmdExecutor.ScanNetwork(
                    target.IpAddress,
                    discovererNic,
                    target.NetworkNamespace,
                    clientSettings,
                    cancellationToken).ConfigureAwait(false);
                foreach (var response in result)
                {
                    arpLookupResponses.Add(response);
                }

                // A non-empty result ends the lookup here; an empty one falls through to the
                // direct request.
                if (arpLookupResponses.Count > 0)
                {
                    return arpLookupResponses;
                }
            }

            // Checked between stages so that a cancelled call does not start the next stage.
            cancellationToken.ThrowIfCancellationRequested();

            _logger.LogDebug("Attempting ARP lookup via custom implementation for IP {@Target}", target);

            // Yields null once every attempt has failed instead of throwing, so only cancellation
            // escapes from it.
            var arpResponse = await PerformArpRequest(target, clientSettings, targetLookup, cancellationToken)
                .ConfigureAwait(false);
            if (arpResponse != null)
            {
                arpLookupResponses.Add(arpResponse);
            }

            if (arpLookupResponses.Count > 0)
            {
                return arpLookupResponses;
            }

            cancellationToken.ThrowIfCancellationRequested();

            // Last resort after the direct request found nothing: the same command-line scan runs
            // again with the same filter.
            if (cmdExecutor != null)
            {
                _logger.LogDebug("Retrying via commandline for IP {@Target}", target);

                //Used for next retry attempt with command
                var result = await cmdExecutor.ScanNetwork(
                    target.IpAddress,
                    discovererNic,
                    target.NetworkNamespace,
                    clientSettings,
                    cancellationToken).ConfigureAwait(false);
                foreach (var response in result)
                {
                    arpLookupResponses.Add(response);
                }
            }
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            // Any other failure ends the lookup but keeps what earlier stages already collected;
            // OperationCanceledException is not caught and reaches the caller.
            _logger.LogDebug(ex, "Lookup failed for {@Target} Exception: {Exception}", target, ex.GetBaseException().Message);
        }

        return arpLookupResponses;
    }

    private async Task<ArpLookupResponse?> PerformArpRequest(ArpLookupTarget target,
        ArpClientSettings clientSettings,
        IArpTargetLookup targetLookup,
        CancellationToken cancellationToken)
    {
        // Wrapped so that TimeoutHelper can hand each attempt its own token.
        async ValueTask<Result<ArpLookupResponse>> ArpFunction(CancellationToken innerToken) =>
            await targetLookup.LookupTarget(target, innerToken);

        // Runs NumberOfRetries + 1 attempts: with NumberOfRetries = 2 that is attempts 0, 1 and 2,
        // each bounded by TimeoutInMillisecondsPerTry, with two 100 ms pauses between them.
        for (var i = 0; i <= clientSettings.NumberOfRetries; i++)
        {
            cancellationToken.ThrowIfCancellationRequested();
            try
            {
                var timeoutResult = await TimeoutHelper.ExecuteAsyncWithTimeout(
                    ArpFunction,
                    (int)clientSettings.TimeoutInMillisecondsPerTry,
                    cancellationToken);

                // A failed result and a success carrying null both lead to another attempt; only a
                // non-null value ends the loop early.
                if (timeoutResult.IsFailed)
                {
                    _logger.LogDebug("Unable to get IP info arp lookup failed for {IpAddress} Error: {Error}", target, timeoutResult.GetFirstErrorMessage());
                }
                else if (timeoutResult.Value is not null)
                {
                    return timeoutResult.Value;
                }
            }
            catch (TimeoutException)
            {
                _logger.LogDebug("Timeout during lookup of ip address");
            }
            catch (Exception ex) when (ex is not OperationCanceledException)
            {
                _logger.LogDebug("Lookup failed for {IpAddress} Exception: {Exception}", target, ex.GetBaseException().Message);
            }

            // There is no pause after the last attempt, so null is returned right away; the delay
            // itself throws if cancellation is requested during it.
            if (i < clientSettings.NumberOfRetries)
            {
                //Delay between retries of ARP attempts.
                await Task.Delay(100, cancellationToken).ConfigureAwait(false);
            }
        }
        return null;
    }

    private ArpLookupTarget AddOutgoingNicIndexAtTarget(ArpLookupTarget target)
    {
        // A target that already names an interface by index, address or name is left exactly as
        // the caller set it.
        if (target.NicIndex.HasValue || target.NicIpAddress is not null || target.NicName is not null)
        {
            return target;
        }

        // Only active IPv4 interfaces in the target's own namespace are candidates.
        var activeInterfaces = _networkInterfaceService.GetActiveNetworkInterfaces(
            AddressFamily.InterNetwork,
            target.NetworkNamespace);

        // use first active interface with a gateway or fallback to any active interface
        var activeInterface =
            activeInterfaces.FirstOrDefault(networkInterface => networkInterface.Gateways.Count > 0) ??
            activeInterfaces.FirstOrDefault();

        // With no candidate the target goes on unchanged, and the lookup stages run without an
        // interface hint.
        if (activeInterface is null)
        {
            _logger.LogDebug("No active interface found for ip address {@IPAddress}", target);
            return target;
        }

        _logger.LogDebug(
            "Using outgoing nic name {OutGoingNicName}, index {OutGoingNicIndex}, Ip address {OutgoingNicIpaddress} for IP {@IpAddress}",
            activeInterface.Name,
            activeInterface.Index,
            activeInterface.IpAddress,
            target);

        // Keeps only the address and namespace and sets the chosen index as the sole interface
        // field; the other interface fields stay null.
        return new ArpLookupTarget(
            target.IpAddress,
            null,
            activeInterface.Index, //This field is of the highest importance.
            null,
            target.NetworkNamespace);
    }

    public Task<HashSet<ArpLookupResponse>> GetIpInfo(
        ArpNetworkInterfaceFilter? networkInterfaceFilter = null,
        string? networkNamespace = null,
        ArpClientSettings? clientSettings = null,
        CancellationToken cancellationToken = default)
    {
        // Unlike Lookup there is no direct-request fallback here, so with command-line use
        // disabled the result is always empty.
        if (!_globalOptions.AllowCommandline)
        {
            _logger.LogDebug("GetIpInfo with commandline is not allowed, returning empty response");
            return Task.FromResult(new HashSet<ArpLookupResponse>());
        }

        using var scope = _serviceScopeFactory.CreateScope();
        var cmdExecutor = scope.ServiceProvider.GetRequiredService<IArpScanner>();
        // Passes null as the address, unlike Lookup, and returns the scanner's task without
        // awaiting it.
        return cmdExecutor.ScanNetwork(
            null,
            networkInterfaceFilter,
            networkNamespace,
            clientSettings ?? ArpClientSettings.Default,
            cancellationToken);
    }
}
