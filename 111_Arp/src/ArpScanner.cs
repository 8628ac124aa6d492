/*
 * Reads the Linux IPv4 neighbour/ARP table by running external commands through an injected
 * executor, optionally inside a network namespace, and turns their output into a set of
 * ArpLookupResponse entries. ScanNetwork first checks the target and resolves the interface
 * filter. It then tries three command sources in a fixed order and returns the first one that
 * completes without throwing. Two of the sources hand each output line to the injected response
 * handler with a RegexRule. The arp-command source parses its columns itself in ParseArpLine.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.Versioning;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Miletra.CommandExecutor;
using Miletra.IpTools;
using Miletra.Logging.LogSections;
using Miletra.NetworkInterfaceCache;
using Miletra.NetworkInterfaces.Model;
using Miletra.Protocols.Arp;
using Miletra.Protocols.Arp.Model;
using Miletra.Timeout;
using Microsoft.Extensions.Logging;

/// <summary>
/// Runs external commands and depends on the interface cache, so it is marked Linux-only and
/// excluded from coverage.
/// </summary>
[ExcludeFromCodeCoverage]
[SupportedOSPlatform("linux")]
internal sealed class ArpScanner : IArpScanner
{
    /// <summary>
    /// The interface cache resolves the filter in ScanNetwork and the NIC for each arp line. The
    /// response handler parses lines from two of the three sources, and the executor runs every
    /// command.
    /// </summary>
    private readonly INetworkInterfaceCache _networkInterfaceCache;
    private readonly IArpResponseHandler _arpParser;
    private readonly ICommandExecutor _commandExecutor;
    private readonly ILogger<Arp> _logger;

    public ArpScanner(INetworkInterfaceCache networkInterfaceCache, IArpResponseHandler arpParser,
        ICommandExecutor commandExecutor, ILogger<Arp> logger)
    {
        _networkInterfaceCache = networkInterfaceCache;
        _arpParser = arpParser;
        _commandExecutor = commandExecutor;
        _logger = logger;
    }

    /// <summary>
    /// RegexRule passed to the response handler for each line of the neighbour-command output,
    /// pairing a stored pattern with the interface-name regex.
    /// </summary>
    internal static readonly RegexRule TableOutputFormat = new(ResourceStrings.GetString(-526300165), ArpReplyParser.GetInterfaceNameRegex(), true, false);

    /// <summary>
    /// RegexRule passed to the response handler for each line of the route-helper output, paired
    /// with the device-name regex instead.
    /// </summary>
    internal static readonly RegexRule ProbeOutputFormat = new(ResourceStrings.GetString(-526300397), ArpReplyParser.GetDeviceNameRegex(), false, false);

    /// <summary>
    /// Returns an empty set, not an error, when the target is not IPv4, the interface filter
    /// matches nothing, or all three sources throw.
    /// </summary>
    public async Task<HashSet<ArpLookupResponse>> ScanNetwork(IPAddress? targetIp, ArpNetworkInterfaceFilter? networkInterface, string? networkNamespace, ArpClientSettings settings, CancellationToken cancellationToken = default)
    {
        if (targetIp != null && targetIp.AddressFamily != AddressFamily.InterNetwork)
        {
            _logger.LogDebug(ResourceStrings.GetString(-526301792), targetIp);

            return new HashSet<ArpLookupResponse>();
        }

        // ToCacheFilter may return null, meaning no restriction; then targetNic stays null and
        // every source runs without an interface argument.
        NetworkInterfaceFilter? networkInterfaceFilter = ArpNetworkInterfaceFilter.ToCacheFilter(networkInterface, targetIp, networkNamespace);
        LocalNetworkInterface? targetNic = null;

        if (networkInterfaceFilter != null &&
            !_networkInterfaceCache.TryGetNic(networkInterfaceFilter, out targetNic))
        {
            _logger.LogDebug("Limited to searching on {NetworkInterfaceFilter} but not matching network interface found on system", networkInterface);

            return new HashSet<ArpLookupResponse>();
        }

        // A source that returns normally wins even if its set is empty, so later sources run only
        // after an exception. Cancellation is excluded from the filters, so it propagates instead
        // of being logged and skipped.
        try
        {
            return await GetArpTableFromRouteHelperAsync(targetIp, targetNic, networkNamespace, settings, cancellationToken);
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            _logger.LogDebug(ex, "Error while executing route helper ARP command: {Message}", ex.GetBaseException().Message);
        }

        // Without this check, a cancellation that surfaced as some other exception would still
        // start the next command.
        cancellationToken.ThrowIfCancellationRequested();

        try
        {
            return await GetArpTableFromArpCommandAsync(targetIp, targetNic, networkNamespace, settings, cancellationToken);
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            _logger.LogDebug(ex, "Error while executing arp ARP command: {Message}", ex.GetBaseException().Message);
        }

        cancellationToken.ThrowIfCancellationRequested();

        try
        {
            return await GetArpTableFromIpNeighborCommandAsync(targetIp, targetNic, networkNamespace, settings, cancellationToken);
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            _logger.LogDebug(ex, "Error while executing <ip neigh> ARP command: {Message}", ex.GetBaseException().Message);
        }

        return new HashSet<ArpLookupResponse>();
    }

    /// <summary>
    /// Arguments are a stored prefix plus the target address, then a stored separator plus the
    /// interface name when one is given.
    /// </summary>
    private async Task<HashSet<ArpLookupResponse>> GetArpTableFromIpNeighborCommandAsync(IPAddress? targetIp, LocalNetworkInterface? networkInterface, string? networkNamespace,
        ArpClientSettings settings, CancellationToken cancellationToken)
    {
        _logger.LogDebug(ResourceStrings.GetString(-526301605), targetIp);

        StringBuilder arguments = new(ResourceStrings.GetString(-526301811));

        if (targetIp != null)
        {
            arguments.Append(targetIp);
        }

        if (networkInterface != null)
        {
            arguments.Append($"{ResourceStrings.GetString(-526301801)}{networkInterface.Name}");
        }

        string output = await TimeoutHelper.ExecuteAsyncWithTimeout(async token =>
            await _commandExecutor.RunCommandAsync(networkNamespace, ResourceStrings.GetString(-526301615), arguments.ToString(), token),
            (int)settings.CommandLineTimeoutInMilliseconds, cancellationToken);

        // Empty output is returned as an empty set before splitting.
        if (string.IsNullOrEmpty(output))
        {
            return new HashSet<ArpLookupResponse>();
        }

        var result = new HashSet<ArpLookupResponse>();

        // Each non-empty line is parsed on its own, and the handler adds any matches straight into
        // the shared result set.
        foreach (string ipNeighborResult in output.Split(NetworkDefaults.NewLineChars, StringSplitOptions.RemoveEmptyEntries))
        {
            _arpParser.HandleResponses(ipNeighborResult, result, TableOutputFormat, networkInterface);
        }

        return result;
    }

    /// <summary>
    /// Chooses one of four filter shapes, depending on which of target and interface are present,
    /// and builds all of them from stored string fragments.
    /// </summary>
    private async Task<HashSet<ArpLookupResponse>> GetArpTableFromArpCommandAsync(IPAddress? targetIp, LocalNetworkInterface? networkInterface, string? networkNamespace,
        ArpClientSettings settings, CancellationToken cancellationToken)
    {
        _logger.LogDebug(ResourceStrings.GetString(-526302175), ResourceStrings.GetString(-526302092), targetIp, networkInterface?.Name);

        StringBuilder filter = new();

        if (targetIp != null && networkInterface != null)
        {
            filter.Append($"{ResourceStrings.GetString(-526300280)}{targetIp}{ResourceStrings.GetString(-526300259)}{networkInterface.Name}{ResourceStrings.GetString(-526300251)}");
        }
        else if (targetIp != null)
        {
            filter.Append($"{ResourceStrings.GetString(-526300243)}{targetIp}{ResourceStrings.GetString(-526300251)}");
        }
        else if (networkInterface != null)
        {
            filter.Append($"{ResourceStrings.GetString(-526300243)}{networkInterface.Name}{ResourceStrings.GetString(-526300251)}");
        }

        // With no target and no interface, a different stored command runs with fixed arguments.
        // Otherwise the filter is wrapped between a stored prefix and suffix.
        string command = filter.Length == 0 ? ResourceStrings.GetString(-526300211) : ResourceStrings.GetString(-526300227);
        string arguments = filter.Length == 0
            ? ResourceStrings.GetString(-526302092)
            : string.Concat(ResourceStrings.GetString(-526300201), filter.ToString(), ResourceStrings.GetString(-526300173));

        string output = await TimeoutHelper.ExecuteAsyncWithTimeout(async token =>
            await _commandExecutor.RunCommandAsync(networkNamespace, command, arguments, token),
            (int)settings.CommandLineTimeoutInMilliseconds, cancellationToken);

        var result = new HashSet<ArpLookupResponse>();

        // Empty output splits into no lines here, so the result is an empty set.
        foreach (string arpCommandResult in output.Split(NetworkDefaults.NewLineChars, StringSplitOptions.RemoveEmptyEntries))
        {
            ParseArpLine(arpCommandResult, result, networkInterface);
        }

        return result;
    }

    /// <summary>
    /// Validates and converts one line of arp output, adding at most one response to result. Every
    /// failure, including exceptions, is only logged, so one bad line never stops the loop in the
    /// caller.
    /// </summary>
    internal void ParseArpLine(string line, HashSet<ArpLookupResponse> result, LocalNetworkInterface? networkInterface)
    {
        if (string.IsNullOrWhiteSpace(line))
        {
            return;
        }

        try
        {
            string[] columns = line.Split(NetworkDefaults.SeparatorChars, StringSplitOptions.RemoveEmptyEntries);

            if (columns.Length < 6 || !ArpReplyParser.GetMacAddressRegex().IsMatch(columns[3]) || !ArpReplyParser.GetIpv4AddressRegex().IsMatch(columns[0]))
            {
                _logger.LogDebug(ResourceStrings.GetString(-526300370), line);

                return;
            }

            // A given interface is used for every line. Otherwise the NIC is looked up by the name
            // in column 5, eth0 in the example, for IPv4.
            LocalNetworkInterface? nic = networkInterface ?? _networkInterfaceCache.GetNicForName(columns[5], AddressFamily.InterNetwork, networkInterface?.NetworkNamespace);

            if (PhysicalAddress.TryParse(columns[3], out PhysicalAddress? macAddress) && IPAddress.TryParse(columns[0], out IPAddress? ipAddress))
            {
                // Records the local NIC address and whether the neighbour falls in that NIC's
                // subnet, computed from the NIC's address and mask.
                result.Add(new ArpLookupResponse(ipAddress, nic.IpAddress, macAddress, ipAddress.IsIpAddressInSameSubnet(nic.IpAddress, nic.IpSubnetMask), null));
            }
            else
            {
                _logger.LogDebug(ResourceStrings.GetString(-526300370), line);
            }
        }
        catch (Exception ex)
        {
            // Catches failures from the lookup or the response construction for this line alone.
            _logger.LogDebug(ex, ResourceStrings.GetString(-526300328), ex.GetBaseException().Message, line);
        }
    }

    /// <summary>
    /// Runs first in ScanNetwork. It builds its arguments the same way as the neighbour source, but
    /// with its own stored prefix, separator and command, and parses with ProbeOutputFormat.
    /// </summary>
    private async Task<HashSet<ArpLookupResponse>> GetArpTableFromRouteHelperAsync(IPAddress? targetIp, LocalNetworkInterface? networkInterface, string? networkNamespace,
        ArpClientSettings settings, CancellationToken cancellationToken)
    {
        _logger.LogDebug("Fetching ARP table from route helper: {RouteHelperIp} {NetworkInterface}", targetIp, networkInterface?.Name);

        StringBuilder arguments = new(ResourceStrings.GetString(-526302205));

        if (targetIp != null)
        {
            arguments.Append(targetIp);
        }

        if (networkInterface != null)
        {
            arguments.Append($"{ResourceStrings.GetString(-526302187)}{networkInterface.Name}");
        }

        string output = await TimeoutHelper.ExecuteAsyncWithTimeout(async token =>
            await _commandExecutor.RunCommandAsync(networkNamespace, ResourceStrings.GetString(-526301626), arguments.ToString(), token),
            (int)settings.CommandLineTimeoutInMilliseconds, cancellationToken);

        var result = new HashSet<ArpLookupResponse>();

        foreach (string routeHelperResult in output.Split(NetworkDefaults.NewLineChars, StringSplitOptions.RemoveEmptyEntries))
        {
            _arpParser.HandleResponses(routeHelperResult, result, ProbeOutputFormat, networkInterface);
        }

        return result;
    }
}
