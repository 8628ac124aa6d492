/*
 * Finds the link-layer (MAC) addresses of an IPv6 neighbor by running "ip -6 neigh show" in the
 * target's network namespace and parsing the kernel neighbor table it prints. Lookup checks the
 * address family, resolves an optional local interface through the interface cache and hands off
 * to DoPerformLookup. DoPerformLookup runs the command under a per-try timeout and turns each
 * parsed (MAC, device) pair into a result carrying the local interface address and a same-subnet
 * flag. Failures other than cancellation are logged and give an empty set.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.Versioning;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Miletra.CommandExecutor;
using Miletra.Logging.LogSections;
using Miletra.NetworkInterfaceCache;
using Miletra.NetworkInterfaces.Model;
using Miletra.Protocols.Ndp;
using Miletra.Protocols.Ndp.Commandline;
using Miletra.Protocols.Ndp.Model;
using Miletra.Timeout;
using Microsoft.Extensions.Logging;
using static Miletra.IpTools.IpAddressExtensions;

/// <inheritdoc />
internal sealed partial class NdpCommandClient2(
    ICommandExecutor commandExecutor,
    INetworkInterfaceCache networkInterfaceCache,
    ILogger<Ndp> logger) : INdpCommandClient
{
    /// <inheritdoc/>
    [SupportedOSPlatform("linux")]
    public async ValueTask<HashSet<NdpLookupResult>> Lookup(
        NdpLookupTarget lookupTarget,
        NdpClientSettings? settings = null,
        CancellationToken ct = default)
    {
        // IPv4 targets return an empty set at once, without running any command.
        if (lookupTarget.IpAddress.AddressFamily != AddressFamily.InterNetworkV6)
        {
            logger.LogDebug("NDP lookup only supported for IPv6 addresses. {Ip}", lookupTarget.IpAddress);
            return new HashSet<NdpLookupResult>();
        }

        settings ??= NdpClientSettings.Default;

        try
        {
            // The catch filters below let OperationCanceledException through, so cancellation
            // reaches the caller instead of becoming an empty result.
            ct.ThrowIfCancellationRequested();

            LocalNetworkInterface? nic = null;
            // Without interface criteria, nic stays null and the command lists the target on every
            // device. With criteria that match no cached interface, the lookup stops with an empty
            // set.
            if (lookupTarget.HasNicCriteria() &&
                !networkInterfaceCache.TryGetNic(lookupTarget.ToNetworkInterfaceFilter(), out nic))
            {
                logger.LogDebug("Could not find nic for lookup: {LookupTarget}", lookupTarget);
                return [];
            }

            return await DoPerformLookup(lookupTarget, nic, settings, ct);
        }
        catch (Exception e) when (e is not OperationCanceledException)
        {
            logger.LogDebug(e, "Did not receive NDP reply from '{Target}' with error: '{Message}'.",
                lookupTarget, e.GetBaseException().Message);
        }

        return [];
    }

    [SupportedOSPlatform("linux")]
    private async Task<HashSet<NdpLookupResult>> DoPerformLookup(
        NdpLookupTarget lookupTarget,
        LocalNetworkInterface? nic,
        NdpClientSettings settings,
        CancellationToken ct)
    {
        logger.LogDebug("NDP lookup: '{Ip}' on nic: '{Nic}'", lookupTarget.IpAddress, nic?.Name);
        // Builds the arguments of "ip", such as "-6 neigh show to fe80::1 dev eth0"; the target address is
        // always included, so only entries for that address are listed.
        var builder = new StringBuilder($"-6 neigh show to {lookupTarget.IpAddress}");
        // Without a device filter, the output may hold the target on several devices, so each
        // entry's device name is resolved separately below.
        if (nic?.Name != null)
        {
            builder.Append($" dev {nic.Name}");
        }

        try
        {
            // The timeout bounds this single command run. The inner token is what reaches the
            // executor, and the setting is truncated to int milliseconds.
            var commandResult = await TimeoutHelper
                .ExecuteAsyncWithTimeout<string>(
                    async innerCt => await commandExecutor.RunCommandAsync(lookupTarget.NetworkNamespace, "ip", builder.ToString(), innerCt),
                    (int)settings.TimeoutInMillisecondsPerTry,
                    ct);

            var references = ParseNeighborEntries(commandResult, lookupTarget.IpAddress);

            var lookupResults = new HashSet<NdpLookupResult>();
            // When nic is null, the local interface is looked up in the cache by the device name
            // parsed from that line.
            foreach (var (mac, nicName) in references)
            {
                // Update NIC in case the lookup is not specific to a single NIC.
                var localNic = nic ?? networkInterfaceCache.GetNicForName(nicName, AddressFamily.InterNetworkV6, lookupTarget.NetworkNamespace);

                // The flag is true when the target falls inside the subnet given by the local
                // interface's address and mask.
                var sameNetwork = lookupTarget.IpAddress.IsIpAddressInSameSubnet(localNic.IpAddress, localNic.IpSubnetMask);
                var result = new NdpLookupResult(lookupTarget.IpAddress, localNic.IpAddress, mac, sameNetwork);
                lookupResults.Add(result);
            }
            return lookupResults;
        }
        catch (Exception e) when (e is not OperationCanceledException)
        {
            // Errors from the command, from parsing or from the cache lookup inside the loop end
            // here and yield an empty set.
            logger.LogDebug(e, "Did not receive NDP reply from '{Target}' with error: '{Message}'.",
                lookupTarget, e.GetBaseException().Message);
        }

        return [];
    }

    /// <summary>
    /// Device names may hold dots and dashes (eth0.100, veth-a). Only REACHABLE or PERMANENT entries match, so STALE, DELAY, FAILED or INCOMPLETE lines, and
    /// lines without lladdr, are ignored.
    /// </summary>
    [GeneratedRegex(@"^(?<ip>[0-9a-f:%?\w*]+)\s+dev\s+(?<dev>[\w.-]*)\s+lladdr\s+(?<mac>[0-9a-f:]+)\s+(?:REACHABLE|PERMANENT)", RegexOptions.IgnoreCase)]
    private static partial Regex DataRegEx();

    /// <summary>
    /// For example, the line "fe80::1 dev eth0 lladdr 00:11:22:33:44:55 REACHABLE" with target
    /// fe80::1 yields the pair (001122334455, "eth0").
    /// </summary>
    internal static HashSet<(PhysicalAddress Mac, string NicName)> ParseNeighborEntries(ReadOnlySpan<char> commandResult, IPAddress target)
    {
        var foundResults = new HashSet<(PhysicalAddress Mac, string NicName)>();
        var targetString = target.ToString();
        var enumerator = commandResult.EnumerateLines();
        foreach (var lineSpan in enumerator)
        {
            var lineSpanTrimmed = lineSpan.Trim();
            // A cheap textual prefix check that skips most lines before the regex and its string
            // allocation run.
            if (!lineSpanTrimmed.StartsWith(targetString))
            {
                continue;
            }

            var match = DataRegEx().Match(lineSpanTrimmed.ToString());
            // Lines that match but whose lladdr text cannot be parsed as a PhysicalAddress are
            // dropped.
            if (!match.Success || !PhysicalAddress.TryParse(match.Groups["mac"].ValueSpan, out var mac))
            {
                continue;
            }

            var nic = match.Groups["dev"].ValueSpan.ToString();
            // The set keeps one pair per distinct MAC and device, even if a line repeats.
            foundResults.Add((mac, nic));
        }

        return foundResults;
    }
}
