using System;
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;
using System.Runtime.Versioning;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

using Miletra.CommandExecutor;
using Miletra.IpTools;
using Miletra.Logging.LogSections;
using Miletra.NetworkInterfaceCache;
using Miletra.NetworkInterfaces.Model;
using Miletra.Protocols.Ndp;
using Miletra.Protocols.Ndp.Commandline;
using Miletra.Protocols.Ndp.Model;
using Miletra.Timeout;

using Microsoft.Extensions.Logging;

/// <summary>
/// Implementation of <see cref="INdpCommandClient"/> based on native ndp commandline utility.
/// </summary>
internal sealed partial class NdpCommandClient : INdpCommandClient
{
    private readonly ICommandExecutor _commandExecutor;
    private readonly INetworkInterfaceCache _networkInterfaceCache;
    private readonly ILogger<Ndp> _logger;

    public NdpCommandClient(ICommandExecutor commandExecutor, INetworkInterfaceCache networkInterfaceCache, ILogger<Ndp> logger)
    {
        _commandExecutor = commandExecutor;
        _networkInterfaceCache = networkInterfaceCache;
        _logger = logger;
    }

    /// <inheritdoc />
    [SupportedOSPlatform("macos")]
    public async ValueTask<HashSet<NdpLookupResult>> Lookup(NdpLookupTarget target, NdpClientSettings? settings = default, CancellationToken stoppingToken = default)
    {
        // Only IPv6 targets are handled; any other family returns an empty set rather than
        // throwing.
        if (target.IpAddress.AddressFamily != System.Net.Sockets.AddressFamily.InterNetworkV6)
        {
            _logger.LogDebug("Ndp lookup skipped, protocol not supported: {IpAddress}.", target.IpAddress);
            return [];
        }

        // Namespaces are rejected with an exception, unlike the unsupported-family case, which is
        // only logged.
        if (target.NetworkNamespace is not null)
        {
            throw new PlatformNotSupportedException($"Lookup for network namespace not supported: {target}");
        }

        // Applied before the try so the per-try timeout below always has a value.
        settings ??= NdpClientSettings.Default;

        try
        {
            stoppingToken.ThrowIfCancellationRequested();

            LocalNetworkInterface? nic = null;
            // A target with NIC criteria that match no cached interface yields an empty set;
            // without criteria, nic stays null and the interface is taken per entry from the
            // command output.
            if (target.HasNicCriteria() &&
                !_networkInterfaceCache.TryGetNic(target.ToNetworkInterfaceFilter(), out nic))
            {
                _logger.LogDebug("Ndp lookup skipped, type of target not resolvable: {Target}.", target);
                return [];
            }

            return await LookupNdpWithCommandline(target.IpAddress, nic, settings, stoppingToken).ConfigureAwait(false);
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            // Any failure other than cancellation is logged and reported as an empty set;
            // cancellation still propagates to the caller.
            _logger.LogDebug(ex, "Ndp lookup failed, node is presumed to be inactive: {IpAddress} {Reason}", target.IpAddress, ex.GetBaseException().Message);
        }

        return [];
    }

    [SupportedOSPlatform("macos")]
    private async Task<HashSet<NdpLookupResult>> LookupNdpWithCommandline(IPAddress ipAddress, LocalNetworkInterface? nic, NdpClientSettings settings, CancellationToken stoppingToken)
    {
        _logger.LogDebug("Sweeping for mac address with native approach: {IpAddress} {Nic}", ipAddress, nic?.Name);

        StringBuilder cmd = new("ndp -a");
        if (nic?.Name is not null)
        {
            // Restricts the listing to one interface when its name is known.
            cmd.Append($" -n {nic.Name}");
        }

        // The whole command run is bounded by one per-try timeout, converted from the settings
        // value to int milliseconds.
        var commandResult = await TimeoutHelper.ExecuteAsyncWithTimeout<string>(
            async t => await _commandExecutor.ExecuteCommandAsync("ndp", cmd.ToString(), t),
            (int)settings.TimeoutInMillisecondsPerTry,
            stoppingToken).ConfigureAwait(false);

        // N.B In our experience, MAC addresses that are resolved through the OS network tools are NOT necessarily trustworthy,
        // things like VM's, virtual NICS etc could populate the neighbor cache incorrectly - we mitigate this by ensuring that the
        // ip addresses of the subnet of the local nic is in the same subnet as the target ip address. This introduces a scenario where scanning
        // for VM's on a different subnet won't get their MAC-address, however this is - in our experience - the safest way to do this.
        var macAddresses = ParseNeighborEntries(commandResult, ipAddress);

        var result = new HashSet<NdpLookupResult>();
        foreach (var (macAddress, device) in macAddresses)
        {
            // With no NIC given, the device column of the entry selects the interface, so each
            // entry's subnet is checked against the interface it was seen on.
            var nicToUse = nic ?? _networkInterfaceCache.GetNicForName(device);
            var isSameSubnet = ipAddress.IsIpAddressInSameSubnet(nicToUse.IpAddress, nicToUse.IpSubnetMask);
            var ndpResult = new NdpLookupResult(ipAddress, nicToUse.IpAddress, macAddress, isSameSubnet);
            result.Add(ndpResult);
        }

        return result;
    }

    /// <summary>
    /// Requires address, MAC and device columns, and keeps only lines ending in " R" or " P"; the
    /// address may carry a "%zone" suffix.
    /// </summary>
    [GeneratedRegex(@"^(?<ip>[0-9a-f:]+%?\w*)\s+(?<mac>[0-9a-f:]+)\s+(?<dev>\w+)\s.*(?:\sR|\sP)$", RegexOptions.IgnoreCase)]
    private static partial Regex CmdParseRegex();

    /// <summary>
    /// Returns the resolved Mac addresses from the ndp result set.
    /// </summary>
    internal static HashSet<(PhysicalAddress Mac, string Device)> ParseNeighborEntries(ReadOnlySpan<char> commandOutput, IPAddress ipAddress)
    {
        var macAddresses = new HashSet<(PhysicalAddress Mac, string Device)>();
        var ipAddressAsString = ipAddress.ToString();
        Match match;

        // Each line is trimmed so leading spaces do not break the prefix test.
        foreach (var line in commandOutput.EnumerateLines())
        {
            var span = line.Trim();
            // Prefix match plus a '%' or whitespace boundary keeps an address like "fe80::1" from
            // matching a "fe80::12" line.
            if (span.StartsWith(ipAddressAsString) &&
                span.Length > ipAddressAsString.Length &&
                (span[ipAddressAsString.Length] == '%' || char.IsWhiteSpace(span[ipAddressAsString.Length])))
            {
                // The regex runs only on lines that already passed the cheap prefix test.
                match = CmdParseRegex().Match(span.ToString());
                if (match.Success &&
                    PhysicalAddress.TryParse(match.Groups["mac"].ValueSpan, out var macAddress))
                {
                    var device = match.Groups["dev"].ValueSpan.ToString();
                    // A set, so repeated entries with the same MAC and device are kept once.
                    macAddresses.Add((macAddress, device));
                }
            }
        }

        return macAddresses;
    }
}
