/*
 * Turns one text line of ARP table output into an ArpLookupResponse added to the caller's set. The
 * first MAC-like and first IPv4-like substrings are taken from the line. The local interface comes
 * from nicOverride, or else from the rule's expression resolved by name through the interface
 * cache. The rule's anchored and inverted flags decide MAC conversion and whether a hardware
 * interface name is recorded. Lines that do not yield both addresses and an interface are logged
 * at debug level and skipped, and exceptions are caught and logged, never rethrown.
 */
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using Miletra.IpTools;
using Miletra.Logging.LogSections;
using Miletra.MacTools;
using Miletra.Protocols.Abstractions.Internal;
using Miletra.Protocols.Arp.Model;
using Miletra.NetworkInterfaces.Model;
using Miletra.NetworkInterfaceCache;
using Microsoft.Extensions.Logging;

internal sealed partial class ArpReplyParser(INetworkInterfaceCache networkInterfaceCache, ILogger<Miletra.Logging.LogSections.Arp> log)
    : IArpResponseHandler
{
    /// <summary>
    /// Accepts one or two hex digits per group with colon or dash separators, so both
    /// aa:bb:cc:dd:ee:ff and a-b-c-d-e-f match.
    /// </summary>
    [GeneratedRegex(@"([0-9A-F]{1,2}[:-]){5}([0-9A-F]{1,2})", RegexOptions.IgnoreCase)]
    public static partial Regex GetMacAddressRegex();

    [GeneratedRegex(@"\d{1,3}[.]\d{1,3}[.]\d{1,3}[.]\d{1,3}")]
    public static partial Regex GetIpv4AddressRegex();

    [GeneratedRegex(@"on\s{1}(\w+)")]
    public static partial Regex GetInterfaceNameRegex();

    [GeneratedRegex(@"dev\s{1}(\w+)")]
    public static partial Regex GetDeviceNameRegex();

    public void HandleResponses(string line, HashSet<ArpLookupResponse> results, RegexRule rule, LocalNetworkInterface? nicOverride = null)
    {
        if (string.IsNullOrWhiteSpace(line)) return;

        try
        {
            var macMatch = GetMacAddressRegex().Match(line);
            if (!macMatch.Success)
            {
                log.LogDebug("[{OsCommand}] No MAC address in ARP response [{RawDataString}]", rule.GetLabel(), line);
                return;
            }

            var ipMatch = GetIpv4AddressRegex().Match(line);
            if (!ipMatch.Success)
            {
                log.LogDebug("[{OsCommand}] No IPv4 address in ARP response [{RawDataString}]", rule.GetLabel(), line);
                return;
            }

            var nic = nicOverride;
            if (nic is null)
            {
                // Group 1 of the rule's expression must hold the interface name used for the cache
                // lookup.
                var interfaceMatch = rule.GetExpression().Match(line);
                if (!interfaceMatch.Success)
                {
                    log.LogDebug("[{OsCommand}] Unable to find NIC in ARP response [{RawDataString}]", rule.GetLabel(), line);
                    return;
                }

                nic = networkInterfaceCache.GetNicForName(interfaceMatch.Groups[1].Value, AddressFamily.InterNetwork, null);
            }

            if (PhysicalAddress.TryParse(rule.GetAnchored() ? MacAddressConverter.Convert(macMatch.Value) : macMatch.Value, out var macAddress) &&
                IPAddress.TryParse(ipMatch.Value, out var targetIpAddress))
            {
                if (rule.GetInverted())
                {
                    // The first space-delimited token is taken as the hardware interface; a line
                    // without a space makes the range throw, which the catch below logs.
                    var hwInterface = line[..line.IndexOf(' ')];
                    results.Add(new ArpLookupResponse(targetIpAddress, nic.IpAddress, macAddress, targetIpAddress.IsIpAddressInSameSubnet(nic.IpAddress, nic.IpSubnetMask), hwInterface == "entries" ? null : hwInterface));
                }
                else
                {
                    results.Add(new ArpLookupResponse(targetIpAddress, nic.IpAddress, macAddress, targetIpAddress.IsIpAddressInSameSubnet(nic.IpAddress, nic.IpSubnetMask), null));
                }
            }
            else
            {
                log.LogDebug("[{OsCommand}] Invalid MAC or IP address in ARP response [{RawDataString}]", rule.GetLabel(), line);
            }
        }
        catch (Exception e)
        {
            log.LogDebug(e, "[{OsCommand}] {ErrorMessage} in ARP response [{RawDataString}]", rule.GetLabel(), e.GetBaseException().Message, line);
        }
    }
}
