/*
 * Runs `ip -d add` and builds one adapter entry per numbered interface block. Parse finds where
 * each block header starts with AdapterRegex and cuts the output at those offsets with
 * ParsingUtility.SplitAt. It passes every piece that holds a header to FromAdapterOutput. That
 * method splits the block into a flat list of space-separated tokens, and each Get helper finds a
 * keyword token and reads the token after it. The inet and inet6 lookups take the first match in
 * the block, so a block with several addresses of one kind yields only its first.
 */
using Miletra.Discovery.Common.Extensions;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.IT.Sensor.Unix.Utility;
using Microsoft.Extensions.Logging;
using System.Text.RegularExpressions;
using Miletra.IT.Sensor.Unix.Interfaces.Extensions;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using System.Net;

namespace Miletra.IT.Sensor.Unix.Commands.Network;

public class NetworkInterfacesWithSbinIpACommand : UnixCommand<List<NetworkAdapterEntry>>
{
    /// <summary>
    /// Matches a header such as "2: eth0: &lt;BROADCAST,UP&gt; ..." at a line start, because
    /// Multiline lets ^ match after every newline. The trailing group goes on over following lines
    /// until one made of optional spaces, a single digit and a colon. Parse uses only each match's
    /// start index. The three-second timeout bounds matching time on large output.
    /// </summary>
    private static readonly Regex AdapterRegex = new Regex(@"^\d+:\s+.+:\s+<(.*?)\s*>(?:[^\n]*(?:\n(?! *\d:).*)*)", RegexOptions.Compiled | RegexOptions.Multiline, TimeSpan.FromSeconds(3));

    public NetworkInterfacesWithSbinIpACommand(ILogger<NetworkInterfacesWithSbinIpACommand> logger, ICommonCommandsValidator commonCommandsValidator) : base(logger, commonCommandsValidator)
    {
    }

    public override string Command => @"ip -d add";

    public override List<NetworkAdapterEntry> Parse(string commandOutput)
    {
        List<NetworkAdapterEntry> networkAdapters = new List<NetworkAdapterEntry>();

        var matches = AdapterRegex.Matches(commandOutput);
        // Each start offset marks where one adapter block begins, and these offsets are the cut
        // points given to SplitAt.
        var splitIndexes = matches.Select(e => e.Index).ToList();
        var splits = ParsingUtility.SplitAt(commandOutput, splitIndexes);

        // The piece before the first adapter is empty (or the shell's echo) and holds no adapter.
        foreach (var split in splits.Where(s => AdapterRegex.IsMatch(s)))
        {
            var networkAdapter = FromAdapterOutput(split);
            networkAdapters.Add(networkAdapter);
        }

        return networkAdapters;
    }

    private static NetworkAdapterEntry FromAdapterOutput(string data)
    {
        var adapterEntry = new NetworkAdapterEntry();

        // Splitting on single spaces leaves newlines inside tokens, such as "1000\n". Empty tokens
        // from runs of spaces are removed next, so index + 1 is the neighbouring word.
        var strings = data.Split(' ').ToList();
        strings.RemoveAll(string.IsNullOrWhiteSpace);
        // Token 0 is the interface index such as "2:", and token 1 is the name such as "eth0:".
        // Every colon in the name is removed below.
        var adapterName = strings[1];
        adapterEntry.Name = adapterName.Replace(@":", string.Empty);

        string macAddress = GetMacAddress(strings);
        adapterEntry.Mac = macAddress;

        var inet4Address = GetInet4Address(strings);
        adapterEntry.Mask = inet4Address?.Subnet?.ToString();
        adapterEntry.Ip4 = inet4Address?.IpAddress?.ToString();

        var inet6Address = GetInet6Address(strings);
        // The IPv6 mask is only a fallback, so Mask keeps the IPv4 mask whenever an inet address
        // was found.
        if (string.IsNullOrWhiteSpace(adapterEntry.Mask))
        {
            adapterEntry.Mask = inet6Address?.Subnet?.ToString();
        }

        adapterEntry.Ip6 = inet6Address?.IpAddress?.ToString();

        adapterEntry.Scope = GetScope(strings);
        adapterEntry.Broadcast = GetBroadcast(strings);
        adapterEntry.LinkEncap = GetLinkEnCap(strings);
        adapterEntry.Mtu = GetMtu(strings);
        adapterEntry.State = GetState(strings);
        adapterEntry.Group = GetGroup(strings);
        adapterEntry.QDisc = GetQDisc(strings);
        adapterEntry.Master = GetMaster(strings);

        return adapterEntry;
    }

    private static string? GetMacAddress(List<string> strings)
    {
        string? macAddress = null;

        // The MAC is the token after "link/ether". Other link types, such as link/loopback, leave
        // it null.
        int index = strings.FindIndex(e => e.StartsWith("link/ether"));
        if (index >= 0 && index + 1 < strings.Count)
        {
            macAddress = strings[index + 1];
        }

        return macAddress;
    }

    private static InetAddress? GetInet4Address(List<string> strings)
    {
        InetAddress? inet4Address = null;
        // Tokens come from a space split, so the IPv4 token is exactly "inet" ("inet6" is not it).
        var index = strings.FindIndex(e => e == "inet");
        if (index >= 0 && index + 1 < strings.Count)
        {
            var split = strings[index + 1].Split('/');
            if (split.Length > 1)
            {
                var ipAddress = split[0];
                var subnet = PrefixToSubnetMask(int.Parse(split[1]));
                inet4Address = new InetAddress { IpAddress = ipAddress.ToIpAddress(), Subnet = subnet };
            }
        }

        return inet4Address;
    }

    private static InetAddress? GetInet6Address(List<string> strings)
    {
        InetAddress? inet6Address = null;
        // StartsWith also accepts longer tokens that begin with "inet6", and the first such token
        // wins.
        var index = strings.FindIndex(e => e.StartsWith("inet6"));
        if (index >= 0 && index + 1 < strings.Count)
        {
            var split = strings[index + 1].Split('/');
            if (split.Length > 1)
            {
                var ipAddress = split[0];
                var subnet = PrefixToSubnetMask(int.Parse(split[1]));
                inet6Address = new InetAddress { IpAddress = ipAddress.ToIpAddress(), Subnet = subnet };
            }
        }

        return inet6Address;
    }

    /// <summary>
    /// Builds a 32-bit mask with the top cidr bits set. For 24, mask is 8 and ((1L &lt;&lt; 24) -
    /// 1) &lt;&lt; 8 is 0xFFFFFF00. On a little-endian host HostToNetworkOrder swaps the bytes, so
    /// the IPAddress constructor, which reads the lowest byte as the first octet, yields
    /// 255.255.255.0. The long shift keeps cidr 32 working: 1L &lt;&lt; 32 minus 1 is all ones,
    /// whereas an int shift by 32 would wrap to a shift of 0.
    /// </summary>
    public static IPAddress PrefixToSubnetMask(int cidr)
    {
        var mask = 32 - cidr;
        var u = -1;
        var val = u & (int)(uint)(((1L << cidr) - 1L) << mask);
        var maskToNetwork = IPAddress.HostToNetworkOrder(val);

        return new IPAddress((uint)maskToNetwork);
    }

    /// <summary>
    /// Matches by substring, so the first token that merely contains the key wins. Trailing
    /// newlines are trimmed from the value, e.g. "link-netnsid 0\n" gives "0".
    /// </summary>
    private static string? FindValueAfterKey(List<string> strings, string key)
    {
        string? result = null;
        int index = strings.FindIndex(e => e.Contains(key));
        if (index >= 0 && index + 1 < strings.Count)
        {
            result = strings[index + 1];
            result = result.TrimEnd('\n');
        }

        return result;
    }

    private static int? GetMtu(List<string> strings)
    {
        var value = FindValueAfterKey(strings, "mtu");
        // Null when no token contains "mtu" or the next token is not a number.
        if (!int.TryParse(value, out var result))
        {
            return null;
        }

        return result;
    }

    private static string? GetState(List<string> strings)
    {
        // Lower-cased, so "UP" becomes "up".
        return FindValueAfterKey(strings, "state")?.ToLower();
    }

    private static string? GetGroup(List<string> strings)
    {
        return FindValueAfterKey(strings, "group");
    }

    private static string? GetScope(List<string> strings)
    {
        // The first token containing "scope" decides, and its value is then mapped to a label.
        var value = FindValueAfterKey(strings, "scope");
        if (value == null)
        {
            return null;
        }

        return MapScopeToString(value);
    }

    private static string? GetQDisc(List<string> strings)
    {
        return FindValueAfterKey(strings, "qdisc");
    }

    private static string? GetMaster(List<string> strings)
    {
        return FindValueAfterKey(strings, "master");
    }

    /// <summary>
    /// Walks the "brd" tokens from last to first and returns the value after the last one that has
    /// a following token. A later brd, such as one on an inet line, therefore wins over an earlier
    /// link-layer one.
    /// </summary>
    private static string? GetBroadcast(List<string> strings)
    {
        var indexes = strings
            .Select((value, index) => new { value, index })
            .Where(x => x.value.StartsWith("brd"))
            .Select(e => e.index)
            .Reverse();

        string? result = null;

        foreach (var i in indexes)
        {
            if (i >= 0 && i + 1 < strings.Count)
            {
                result = strings[i + 1].TrimEnd('\n');
                break;
            }
        }

        return result;
    }

    private static string? GetLinkEnCap(List<string> strings)
    {
        return FindValueAfterKey(strings, "link-netnsid");
    }

    /// <summary>
    /// Host and loopback both map to "Host", global and universe to "Global", and link to "Link".
    /// Matching ignores case, and any other value yields null.
    /// </summary>
    private static string MapScopeToString(string scope)
    {
        string result = null;
        switch (scope?.ToLowerInvariant())
        {
            case "host":
                result = "Host";
                break;

            case "loopback":
                result = "Host";
                break;

            case "global":
            case "universe":
                result = "Global";
                break;

            case "link":
                result = "Link";
                break;
        }

        return result;
    }

    /// <summary>
    /// Pairs a parsed address with the mask built from its prefix length. Both properties are
    /// nullable.
    /// </summary>
    private sealed record InetAddress
    {
        public IPAddress? IpAddress { get; init; }

        public IPAddress? Subnet { get; init; }
    }
}
