/*
 * Finds devices on the network and collects what they advertise through DNS service discovery,
 * either by asking one address directly (Query), by reverse or domain lookups, or by multicast
 * scans over local interfaces. A multicast scan runs in two rounds on one channel per target: a
 * PTR query for a fixed name collects the advertised service types and each responder's MAC, then
 * one request asks for all those types at once. Replies are grouped by sender into DnsSdScanData
 * keyed by DeviceKey. Every record, unicast or multicast, goes through ProcessRecord to a per-type
 * handler that fills the shared DnsSdScanData and the BonjourService it belongs to; many fields
 * keep their first value.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Miletra.Heijden.Dns;
using Miletra.Heijden.Dns.Enums;
using Miletra.Heijden.Dns.Records;
using Miletra.MacTools;
using Miletra.NetworkInterfaces;
using Miletra.NetworkInterfaces.Model;
using Miletra.Protocols.DnsSd.Model;
using Miletra.Timeout;
using Type = Miletra.Heijden.Dns.Enums.Type;

namespace Miletra.Protocols.DnsSd;

internal sealed partial class DnsSdClient : IDnsSdClient
{
    /// <summary>
    /// Read only by the interface-filtered multicast overload, which uses it to list the local
    /// interfaces it may scan.
    /// </summary>
    private readonly INetworkInterfaceService _networkInterfaceService;
    /// <summary>
    /// Produces one channel per scanned target; ScanTargetAsync disposes each channel when its scan
    /// ends.
    /// </summary>
    private readonly IMulticastDnsChannelFactory _channelFactory;
    private readonly ILogger<Miletra.Logging.LogSections.DnsSd> _logger;

    public DnsSdClient(INetworkInterfaceService networkInterfaceService, IMulticastDnsChannelFactory channelFactory, ILogger<Miletra.Logging.LogSections.DnsSd> logger)
    {
        _networkInterfaceService = networkInterfaceService;
        _channelFactory = channelFactory;
        _logger = logger;
    }

    /// <summary>
    /// Service types that add a capability when a PTR answer for them arrives, and whose SRV target
    /// may become the asset name while that is still empty. Lookups ignore case.
    /// </summary>
    private static readonly HashSet<string> KEY_NAME_SERVICES = new(StringComparer.OrdinalIgnoreCase)
    {
        StringResolver.GetString(-1628558789),
        StringResolver.GetString(-1628558758),
        StringResolver.GetString(-1628558735),
        StringResolver.GetString(-1628558744),
        StringResolver.GetString(-1628558976),
        StringResolver.GetString(-1628558914),
        StringResolver.GetString(-1628558883),
        StringResolver.GetString(-1628558860),
        StringResolver.GetString(-1628559088),
        StringResolver.GetString(-1628559053),
        StringResolver.GetString(-1628559062),
        StringResolver.GetString(-1628559036),
        StringResolver.GetString(-1628558977),
        StringResolver.GetString(-1628559209),
        StringResolver.GetString(-1628559179),
        StringResolver.GetString(-1628559145),
        StringResolver.GetString(-1628559115),
        StringResolver.GetString(-1628559124),
        StringResolver.GetString(-1628559353),
        StringResolver.GetString(-1628559326),
        StringResolver.GetString(-1628559271),
        StringResolver.GetString(-1628559247),
        StringResolver.GetString(-1628559251),
    };

    /// <summary>
    /// PTR instance names of these types are searched for 12 hex digits followed by '@', and a
    /// match is stored as an Airplay MAC. ProcessPtrRecord returns after this test, so these types
    /// never reach the capability block for KEY_NAME_SERVICES, even though both entries are listed
    /// there too.
    /// </summary>
    private static readonly HashSet<string> KEY_NAME_VALUE_SERVICES = new(StringComparer.OrdinalIgnoreCase)
    {
        StringResolver.GetString(-1628558977),
        StringResolver.GetString(-1628559251),
    };

    /// <summary>
    /// PTR instance names of this type are searched for 12 hex digits followed by whitespace.
    /// Unlike the other MAC sets, no return follows this test, so processing continues to the
    /// KEY_NAME_SERVICES check.
    /// </summary>
    private static readonly HashSet<string> KEY_VALUE_SERVICES = new(StringComparer.OrdinalIgnoreCase)
    {
        StringResolver.GetString(-1628559480),
    };

    /// <summary>
    /// PTR instance names of this type are searched for a bracketed colon-separated MAC. Its entry
    /// also appears in KEY_NAME_SERVICES, but the early return in ProcessPtrRecord means only this
    /// branch runs for it.
    /// </summary>
    private static readonly HashSet<string> ADDRESS_VALUE_SERVICES = new(StringComparer.OrdinalIgnoreCase)
    {
        StringResolver.GetString(-1628558789),
    };

    /// <summary>
    /// Maps service types to display names. Lookups are case-sensitive, unlike the sets above, so a
    /// differently cased type falls through to the string stripping in GetServiceDisplayName. Two
    /// keys share one display name.
    /// </summary>
    private static readonly Dictionary<string, string> SERVICE_DISPLAY_NAMES = new(StringComparer.Ordinal)
    {
        [StringResolver.GetString(-1628558883)] = StringResolver.GetString(-1628553256),
        [StringResolver.GetString(-1628558860)] = StringResolver.GetString(-1628553278),
        [StringResolver.GetString(-1628558758)] = StringResolver.GetString(-1628553267),
        [StringResolver.GetString(-1628558735)] = StringResolver.GetString(-1628553225),
        [StringResolver.GetString(-1628558744)] = StringResolver.GetString(-1628553247),
        [StringResolver.GetString(-1628553281)] = StringResolver.GetString(-1628553236),
        [StringResolver.GetString(-1628558977)] = StringResolver.GetString(-1628553448),
        [StringResolver.GetString(-1628559036)] = StringResolver.GetString(-1628553419),
        [StringResolver.GetString(-1628559179)] = StringResolver.GetString(-1628553437),
        [StringResolver.GetString(-1628559145)] = StringResolver.GetString(-1628553408),
        [StringResolver.GetString(-1628559115)] = StringResolver.GetString(-1628553359),
        [StringResolver.GetString(-1628559124)] = StringResolver.GetString(-1628553359),
        [StringResolver.GetString(-1628559353)] = StringResolver.GetString(-1628553345),
        [StringResolver.GetString(-1628559326)] = StringResolver.GetString(-1628553363),
        [StringResolver.GetString(-1628559271)] = StringResolver.GetString(-1628553600),
        [StringResolver.GetString(-1628559247)] = StringResolver.GetString(-1628553540),
        [StringResolver.GetString(-1628559062)] = StringResolver.GetString(-1628553535),
        [StringResolver.GetString(-1628559053)] = StringResolver.GetString(-1628553482),
        [StringResolver.GetString(-1628558789)] = StringResolver.GetString(-1628553504),
        [StringResolver.GetString(-1628558976)] = StringResolver.GetString(-1628553710),
        [StringResolver.GetString(-1628559088)] = StringResolver.GetString(-1628553700),
        [StringResolver.GetString(-1628559480)] = StringResolver.GetString(-1628553678),
        [StringResolver.GetString(-1628559251)] = StringResolver.GetString(-1628553692),
    };

    /// <summary>
    /// Both addresses are parsed once, when the type is initialised.
    /// </summary>
    internal static readonly IPAddress MdnsIPv4Address = IPAddress.Parse(StringResolver.GetString(-1628559449));
    internal static readonly IPAddress MdnsIPv6Address = IPAddress.Parse(StringResolver.GetString(-1628559399));

    /// <summary>
    /// Matches 12 hex digits at the very start followed by '@'. For "AA04567890CD@Device Name",
    /// group 1 is "AA04567890CD".
    /// </summary>
    [GeneratedRegex("^([0-9A-Fa-f]{12})@")]
    private static partial Regex AtSeparatedMacRegex();

    /// <summary>
    /// Same as the '@' form, but the 12 hex digits must be followed by a whitespace character, as
    /// in "AA04567890CD Device".
    /// </summary>
    [GeneratedRegex("^([0-9A-Fa-f]{12})\\s")]
    private static partial Regex SpaceSeparatedMacRegex();

    /// <summary>
    /// Finds 17 hex-or-colon characters in square brackets anywhere in the text. For "Name
    /// [AA:04:56:78:90:CD]", group 1 is "AA:04:56:78:90:CD".
    /// </summary>
    [GeneratedRegex("\\[([0-9A-Fa-f:]{17})\\]")]
    private static partial Regex BracketMacRegex();

    /// <summary>
    /// Tries a reverse lookup through the DNS library first and returns it only if it yields a real
    /// hostname. Otherwise, including after any non-cancellation error, it falls back to
    /// System.Net.Dns with the address text.
    /// </summary>
    public async Task<IPHostEntry> GetHostEntry(
        IPAddress ipAddress,
        DnsSdClientSettings? settings = null,
        CancellationToken cancellationToken = default)
    {
        _logger.LogInformation(StringResolver.GetString(-1628557752), ipAddress);

        // A null settings argument means defaults; every public query method here does the same.
        settings ??= DnsSdClientSettings.Default;

        try
        {
            // The resolver is disposed when the try block ends, so the fallback lookup below never
            // uses it.
            using var resolver = new Resolver();
            ApplyDnsSdClientSettings(resolver, settings);

            var entry = await resolver.GetHostEntry(ipAddress, cancellationToken);
            if (HasValidHostname(entry, ipAddress))
            {
                return entry;
            }
        }
        catch (OperationCanceledException)
        {
            // Rethrown so the general catch below neither swallows the cancellation nor turns it
            // into a fallback lookup.
            throw;
        }
        catch (Exception ex)
        {
            _logger.LogDebug(ex, StringResolver.GetString(-1628557932), ipAddress);
        }

        _logger.LogDebug(StringResolver.GetString(-1628557871), ipAddress);
        // The fallback is not wrapped in a try, so its exceptions reach the caller.
        return await System.Net.Dns.GetHostEntryAsync(ipAddress.ToString(), cancellationToken).ConfigureAwait(false);
    }

    private static bool HasValidHostname(IPHostEntry? entry, IPAddress ipAddress)
    {
        if (entry is null)
        {
            return false;
        }

        return !string.IsNullOrWhiteSpace(entry.HostName)
               && !string.Equals(entry.HostName, ipAddress.ToString(), StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Sends one ANY query for the domain and reads only the additional section. Each A record
    /// whose name ends with the built suffix yields address → name without the suffix. If two
    /// records share an address, the later one wins. No additionals, or any error other than
    /// cancellation, gives an empty dictionary.
    /// </summary>
    public async Task<Dictionary<IPAddress, string>> GetDnsRecordsForDomain(
        string domain,
        DnsSdClientSettings? settings = null,
        CancellationToken cancellationToken = default)
    {
        _logger.LogInformation(StringResolver.GetString(-1628557611), domain);

        settings ??= DnsSdClientSettings.Default;

        try
        {
            using var resolver = new Resolver();
            ApplyDnsSdClientSettings(resolver, settings);

            var response = await resolver.Query(domain, QType.ANY, QClass.IN, cancellationToken).ConfigureAwait(false);

            if (response.Additionals.Count == 0)
                return [];

            var result = new Dictionary<IPAddress, string>();
            // The domain is wrapped with the same resolved string on both sides. With that string
            // written w, a record named "host" + w + domain + w maps to "host".
            var domainSuffix = StringResolver.GetString(-1628557594) + domain + StringResolver.GetString(-1628557594);

            foreach (var additional in response.Additionals)
            {
                if (additional.Record is not RecordA recordA)
                    continue;

                // Comparing with == true makes a missing ResourceRecord count as no match instead
                // of throwing.
                if (recordA.ResourceRecord?.Name.EndsWith(domainSuffix, StringComparison.OrdinalIgnoreCase) == true)
                {
                    var hostname = recordA.ResourceRecord.Name;
                    // The range cuts exactly the suffix length from the end; matching ignores
                    // case, so the name's own casing is kept.
                    result[recordA.Address] = hostname[..^domainSuffix.Length];
                }
            }

            return result;
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            _logger.LogInformation(StringResolver.GetString(-1628557586), domain, ex.GetBaseException().Message);
        }

        return [];
    }

    /// <summary>
    /// Queries one host over unicast on settings.Port. The first PTR query for a fixed name lists
    /// service types; each type then gets its own PTR query on the same resolver, and every answer
    /// and additional record is routed through ProcessRecord with that type as the key. Success
    /// becomes true only if every step finishes. An error other than cancellation leaves the
    /// partial data with Success false.
    /// </summary>
    public async Task<DnsSdScanData> Query(
        IPAddress ipAddress,
        DnsSdClientSettings? settings = null,
        CancellationToken cancellationToken = default)
    {
        _logger.LogInformation(StringResolver.GetString(-1628558132), ipAddress);

        settings ??= DnsSdClientSettings.Default;
        var dnsSdScanData = new DnsSdScanData();

        try
        {
            using var resolver = new Resolver(ipAddress, settings.Port);
            ApplyDnsSdClientSettings(resolver, settings);

            var response = await resolver.Query(StringResolver.GetString(-1628557412), QType.PTR, cancellationToken).ConfigureAwait(false);

            // A null response or an empty answer list is logged with the settings used and returns
            // empty data with Success still false.
            if (response?.Answers == null || response.Answers.Count == 0)
            {
                _logger.LogWarning(StringResolver.GetString(-1628558320), ipAddress, settings.TimeoutMilliseconds, settings.Retries, settings.LocalAddress, settings.NetworkNamespace, response?.Error);
                return dnsSdScanData;
            }

            foreach (var answer in response.Answers.Select(record => record.Record))
            {
                // The PTR record's text form is used as the service type name; blank ones are
                // skipped.
                var serviceType = answer.ToString();
                if (string.IsNullOrWhiteSpace(serviceType))
                {
                    continue;
                }

                // Create a detailed service with its PTR record
                var detailedService = new BonjourService
                {
                    Name = serviceType
                };

                // The service is added before its detail query, so it stays in the partial results
                // if that query fails.
                dnsSdScanData.Services.Add(detailedService);

                // Query for more details of the service type
                var detailedResponse = await resolver.Query(serviceType, QType.PTR, cancellationToken).ConfigureAwait(false);

                foreach (var detailedAnswer in detailedResponse.Answers)
                {
                    // Answers are processed before additionals, so first-value-wins fields prefer
                    // answer data.
                    ProcessRecord(dnsSdScanData, detailedService, serviceType, detailedAnswer.Type, detailedAnswer.Record);
                }

                foreach (var detailedAnswer in detailedResponse.Additionals)
                {
                    ProcessRecord(dnsSdScanData, detailedService, serviceType, detailedAnswer.Type, detailedAnswer.Record);
                }
            }

            dnsSdScanData.Success = true;
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            _logger.LogDebug(ex, StringResolver.GetString(-1628558411), ex.GetBaseException().Message);
        }

        return dnsSdScanData;
    }

    /// <summary>
    /// Copies five settings onto the resolver. The port is not among them: Query passes it to the
    /// constructor, and the other callers use the resolver's default.
    /// </summary>
    private static void ApplyDnsSdClientSettings(Resolver resolver, DnsSdClientSettings settings)
    {
        resolver.TimeOut = settings.TimeoutMilliseconds;
        resolver.Retries = settings.Retries;
        resolver.UseCache = settings.UseCache;
        resolver.LocalAddress = settings.LocalAddress;
        resolver.NetworkNamespace = settings.NetworkNamespace;
    }

    /// <summary>
    /// Dispatches on the record type and on the record's runtime class together. A record whose
    /// class does not match its declared type goes to the default branch and is only logged. For
    /// PTR, SRV and TXT, name is the service-type key; A and AAAA ignore it.
    /// </summary>
    internal void ProcessRecord(
        DnsSdScanData dnsSdScanData,
        BonjourService service,
        string name,
        Type queryType,
        Record record)
    {
        switch (queryType)
        {
            case Type.PTR when record is RecordPTR ptr:
                ProcessPtrRecord(dnsSdScanData, service, name, ptr);
                break;
            case Type.SRV when record is RecordSRV srv:
                ProcessSrvRecord(dnsSdScanData, service, name, srv);
                break;
            case Type.TXT when record is RecordTXT txt:
                ProcessTxtRecord(dnsSdScanData, service, name, txt);
                break;
            case Type.A when record is RecordA ipv4:
                ProcessARecord(dnsSdScanData, service, ipv4);
                break;
            case Type.AAAA when record is RecordAAAA ipv6:
                ProcessAaaaRecord(dnsSdScanData, service, ipv6);
                break;
            default:
                _logger.LogDebug(StringResolver.GetString(-1628559416), queryType, record);
                break;
        }
    }

    /// <summary>
    /// Records the SRV target and port on the service, may take the asset name from the target, and
    /// files the port under a capability keyed by the service type.
    /// </summary>
    internal void ProcessSrvRecord(DnsSdScanData dnsSdScanData, BonjourService service, string name, RecordSRV rec)
    {
        string key = name;

        // ??= keeps the first SRV target and port seen for this service, while the capability port
        // below takes the last one.
        service.SrvTarget ??= rec.Target;
        service.Port ??= rec.Port;

        // The asset name is taken from an SRV target only while it is still empty and only for
        // types in KEY_NAME_SERVICES; ProcessPtrRecord and the TXT handler can also fill it first.
        if (string.IsNullOrEmpty(dnsSdScanData.AssetName) && KEY_NAME_SERVICES.Contains(key))
        {
            try
            {
                dnsSdScanData.AssetName = rec.Target;

                // When the target ends with the resolved suffix, Remove drops exactly seven
                // trailing characters.
                if (dnsSdScanData.AssetName != null && dnsSdScanData.AssetName.EndsWith(StringResolver.GetString(-1628559608), StringComparison.OrdinalIgnoreCase))
                {
                    dnsSdScanData.AssetName = dnsSdScanData.AssetName.Remove(dnsSdScanData.AssetName.Length - 7);
                    _logger.LogDebug(StringResolver.GetString(-1628559562), dnsSdScanData.AssetName);
                }
            }
            catch (Exception ex)
            {
                _logger.LogDebug(ex, StringResolver.GetString(-1628559541), ex.GetBaseException().Message);
            }
        }

        // Add capability by service type
        if (!string.IsNullOrEmpty(key))
        {
            // An existing capability is matched with case-sensitive ==, although the set check
            // above ignores case; on a match only its port is replaced.
            var capability = dnsSdScanData.Capabilities.FirstOrDefault(c => c.ServiceType == key);
            if (capability != null)
            {
                capability.Port = rec.Port;
                return;
            }

            dnsSdScanData.TryAddCapability(new DeviceCapability
            {
                ServiceType = key,
                Service = GetServiceDisplayName(key),
                Port = rec.Port
            });
        }
    }

    /// <summary>
    /// Takes the PTR target as the instance name. From it, this may derive an asset name, extract a
    /// MAC in one of three formats depending on the service type, and add a capability for the
    /// type.
    /// </summary>
    internal void ProcessPtrRecord(DnsSdScanData dnsSdScanData, BonjourService service, string name, RecordPTR rec)
    {
        var key = name;
        var value = rec.Name;

        // Set before the empty checks below, and only from the first PTR seen for this service.
        service.PtrInstanceName ??= value;

        if (string.IsNullOrEmpty(key) || string.IsNullOrEmpty(value))
        {
            return;
        }

        if (string.IsNullOrEmpty(dnsSdScanData.AssetName))
        {
            // The instance name must contain the service type after at least one character. For
            // value "Device Name._svc._tcp.local" and key "_svc._tcp.local", the index is 12 and
            // Substring(0, 11) yields "Device Name", which drops the single separator character
            // before the type.
            var serviceIndex = value.IndexOf(key, StringComparison.OrdinalIgnoreCase);
            if (serviceIndex > 0)
            {
                var extracted = value.Substring(0, serviceIndex - 1);

                // Strip common prefixes/suffixes from service instance names
                // e.g. "AA04567890CD@Device Name" -> "Device Name"
                // e.g. "Device Name [AA:04:56:78:90:CD]" -> "Device Name"
                if (extracted.Contains('@'))
                {
                    // Only the segment after the first '@' is kept, so any further '@' cuts the
                    // name short there.
                    extracted = extracted.Split('@')[1];
                }
                else if (extracted.Contains('['))
                {
                    extracted = extracted.Split('[')[0].Trim();
                }

                // A blank result leaves AssetName empty, so a later record can still set it.
                if (!string.IsNullOrWhiteSpace(extracted))
                {
                    dnsSdScanData.AssetName = extracted;
                    _logger.LogDebug(StringResolver.GetString(-1628559712), dnsSdScanData.AssetName);
                }
            }
        }

        // The three MAC branches are tried in order and at most one runs. PhysicalAddress keeps
        // the first MAC found, while each capability records the MAC tied to its own service type.
        if (ADDRESS_VALUE_SERVICES.Contains(key))
        {
            var match = BracketMacRegex().Match(value);
            if (match.Success)
            {
                // The bracket form is already 17 characters, so FormatMacAddress only upper-cases
                // it.
                var addr = FormatMacAddress(match.Groups[1].ValueSpan);
                dnsSdScanData.PhysicalAddress ??= addr;
                dnsSdScanData.TryAddCapability(new DeviceCapability
                {
                    ServiceType = key,
                    Service = GetServiceDisplayName(key),
                    MacAddress = addr,
                    MacType = MacAddressType.Physical
                });
                _logger.LogDebug(StringResolver.GetString(-1628559632), key, addr);
            }
            return;
        }

        if (KEY_NAME_VALUE_SERVICES.Contains(key))
        {
            var match = AtSeparatedMacRegex().Match(value);
            if (match.Success)
            {
                var addr = FormatMacAddress(match.Groups[1].ValueSpan);
                dnsSdScanData.PhysicalAddress ??= addr;
                dnsSdScanData.TryAddCapability(new DeviceCapability
                {
                    ServiceType = key,
                    Service = GetServiceDisplayName(key),
                    MacAddress = addr,
                    MacType = MacAddressType.Airplay
                });
                _logger.LogDebug(StringResolver.GetString(-1628559867), key, addr);
            }
            return;
        }

        if (KEY_VALUE_SERVICES.Contains(key))
        {
            var match = SpaceSeparatedMacRegex().Match(value);
            if (match.Success)
            {
                var addr = FormatMacAddress(match.Groups[1].ValueSpan);
                dnsSdScanData.PhysicalAddress ??= addr;
                dnsSdScanData.TryAddCapability(new DeviceCapability
                {
                    ServiceType = key,
                    Service = GetServiceDisplayName(key),
                    MacAddress = addr,
                    MacType = MacAddressType.Physical
                });
                _logger.LogDebug(StringResolver.GetString(-1628559632), key, addr);
            }
        }

        // Add capability by service type
        if (KEY_NAME_SERVICES.Contains(key))
        {
            dnsSdScanData.TryAddCapability(new DeviceCapability
            {
                ServiceType = key,
                Service = GetServiceDisplayName(key)
            });
            _logger.LogDebug(StringResolver.GetString(-1628559783), key);
        }
    }

    /// <summary>
    /// A 12-character input is split into six pairs joined by the resolved separator and
    /// upper-cased, for example "aa04567890cd" becomes "AA", "04", … "CD" with the separator
    /// between each pair. Any other length is only upper-cased, so "aa:04:56:78:90:cd" becomes
    /// "AA:04:56:78:90:CD".
    /// </summary>
    internal static string FormatMacAddress(ReadOnlySpan<char> mac)
    {
        if (mac.Length == 12)
        {
            var separator = StringResolver.GetString(-1628559766);
            return $"{mac[..2]}{separator}{mac[2..4]}{separator}{mac[4..6]}{separator}{mac[6..8]}{separator}{mac[8..10]}{separator}{mac[10..]}".ToUpperInvariant();
        }

        return mac.ToString().ToUpperInvariant();
    }

    /// <summary>
    /// Resolves each id on every call and compares with ordinal, case-sensitive ==. Callers pass an
    /// already lower-cased key, so it can only match resolved strings that are lowercase.
    /// </summary>
    private static bool IsAnyOf(string value, params int[] stringIds)
    {
        foreach (var stringId in stringIds)
        {
            if (value == StringResolver.GetString(stringId))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Stores every TXT string on the service, then reads each "key=value" entry into device fields
    /// or MAC capabilities. Which fields are filled depends on the lower-cased key and, for one
    /// key, on the service type derived from name.
    /// </summary>
    internal void ProcessTxtRecord(DnsSdScanData dnsSdScanData, BonjourService service, string name, RecordTXT rec)
    {
        var serviceType = GetBaseServiceType(name);

        try
        {
            foreach (var txt in rec.Text)
            {
                // The raw string is stored even when it has no '=' or an empty value.
                service.Txt.Add(txt);

                // The split is at the first '=', so values may contain '='. "=x" (empty key) and
                // "flag" (no '=') are skipped.
                var key = txt.IndexOf('=');
                if (key <= 0)
                {
                    continue;
                }

                var lowerKey = txt[..key].ToLowerInvariant();
                var value = txt[(key + 1)..];

                // Blank values are skipped before the switch, so no case below sees an empty
                // value.
                if (string.IsNullOrWhiteSpace(value))
                {
                    continue;
                }

                // Guards are tested top to bottom and only the first match runs; every listed key
                // string is resolved again for each entry.
                switch (lowerKey)
                {
                    // The MAC is filed under this record's base service type. It also becomes
                    // PhysicalAddress if none is set yet.
                    case var _ when IsAnyOf(lowerKey, -1628559982, -1628559994):
                        if (MacAddressConverter.TryConvert(txt.AsSpan(key + 1), out var mac))
                        {
                            dnsSdScanData.PhysicalAddress ??= mac;
                            AddMacCapability(dnsSdScanData, serviceType, mac, MacAddressType.Physical);
                            _logger.LogDebug(StringResolver.GetString(-1628560384), lowerKey.ToString(), mac);
                        }
                        break;

                    // This MAC is filed under a fixed service type as Airplay, whatever service
                    // sent it, and it does not touch PhysicalAddress.
                    case var _ when IsAnyOf(lowerKey, -1628559947):
                        if (MacAddressConverter.TryConvert(txt.AsSpan(key + 1), out var displaySleepMac))
                        {
                            AddMacCapability(dnsSdScanData, StringResolver.GetString(-1628559036), displaySleepMac, MacAddressType.Airplay);
                            _logger.LogDebug(StringResolver.GetString(-1628560296), displaySleepMac);
                        }
                        break;

                    // Filed under a fixed service type as a Bluetooth MAC, and PhysicalAddress is
                    // not changed.
                    case var _ when IsAnyOf(lowerKey, -1628559934, -1628560113):
                        if (MacAddressConverter.TryConvert(txt.AsSpan(key + 1), out var bluetoothMac))
                        {
                            AddMacCapability(dnsSdScanData, StringResolver.GetString(-1628559179), bluetoothMac, MacAddressType.Bluetooth);
                            _logger.LogDebug(StringResolver.GetString(-1628560494), lowerKey.ToString(), bluetoothMac);
                        }
                        break;

                    // The same key is read differently by service type. Two types file a HomeKit
                    // MAC under one fixed type, a third files a Chromecast MAC under its own type,
                    // and any other type files a Generic MAC. All compares are case-sensitive.
                    case var _ when IsAnyOf(lowerKey, -1628560042):
                        bool isHomeKitKey;
                        if (serviceType == StringResolver.GetString(-1628559115) || serviceType == StringResolver.GetString(-1628559124))
                        {
                            isHomeKitKey = true;
                        }
                        else
                        {
                            isHomeKitKey = false;
                        }

                        if (isHomeKitKey)
                        {
                            if (MacAddressConverter.TryConvert(txt.AsSpan(key + 1), out var homeKitMac))
                            {
                                AddMacCapability(dnsSdScanData, StringResolver.GetString(-1628559115), homeKitMac, MacAddressType.HomeKit);
                                _logger.LogDebug(StringResolver.GetString(-1628560469), homeKitMac);
                            }
                        }
                        else if (serviceType == StringResolver.GetString(-1628559145))
                        {
                            if (MacAddressConverter.TryConvert(txt.AsSpan(key + 1), out var googleCastMac))
                            {
                                AddMacCapability(dnsSdScanData, serviceType, googleCastMac, MacAddressType.Chromecast);
                                _logger.LogDebug(StringResolver.GetString(-1628560385), googleCastMac);
                            }
                        }
                        else if (MacAddressConverter.TryConvert(txt.AsSpan(key + 1), out var generalMac))
                        {
                            AddMacCapability(dnsSdScanData, serviceType, generalMac, MacAddressType.Generic);
                            _logger.LogDebug(StringResolver.GetString(-1628560586), generalMac);
                        }
                        break;

                    // Filed under the service's full name rather than its base type, or under a
                    // fixed name when the name is null.
                    case var _ when IsAnyOf(lowerKey, -1628560033):
                        if (MacAddressConverter.TryConvert(txt.AsSpan(key + 1), out var cloudMac))
                        {
                            AddMacCapability(dnsSdScanData, service.Name ?? StringResolver.GetString(-1628560566), cloudMac, MacAddressType.Cloud);
                            _logger.LogDebug(StringResolver.GetString(-1628560541), cloudMac);
                        }
                        break;

                    // Model, AssetName and FirmwareVersion keep the first value seen.
                    // Manufacturer, SerialNumber, OsVersion, DeviceColor and AssetTag are
                    // overwritten by each later entry.
                    case var _ when IsAnyOf(lowerKey, -1628560182, -1628560056, -1628560015, -1628560006, -1628560226):
                        if (string.IsNullOrEmpty(dnsSdScanData.Model))
                        {
                            dnsSdScanData.Model = value;
                            _logger.LogDebug(StringResolver.GetString(-1628560715), lowerKey.ToString(), dnsSdScanData.Model);
                        }
                        break;

                    case var _ when IsAnyOf(lowerKey, -1628559972, -1628560207):
                        dnsSdScanData.Manufacturer = value;
                        _logger.LogDebug(StringResolver.GetString(-1628560703), dnsSdScanData.Manufacturer);
                        break;

                    case var _ when IsAnyOf(lowerKey, -1628559923, -1628560068, -1628560029, -1628560220):
                        dnsSdScanData.SerialNumber = value;
                        _logger.LogDebug(StringResolver.GetString(-1628560658), dnsSdScanData.SerialNumber);
                        break;

                    case var _ when IsAnyOf(lowerKey, -1628559964, -1628559880, -1628560020, -1628560138):
                        if (string.IsNullOrEmpty(dnsSdScanData.AssetName))
                        {
                            dnsSdScanData.AssetName = value;
                            _logger.LogDebug(StringResolver.GetString(-1628560836), lowerKey.ToString(), dnsSdScanData.AssetName);
                        }
                        break;

                    case var _ when IsAnyOf(lowerKey, -1628560156):
                        dnsSdScanData.OsVersion = value;
                        _logger.LogDebug(StringResolver.GetString(-1628560821), dnsSdScanData.OsVersion);
                        break;

                    case var _ when IsAnyOf(lowerKey, -1628559901, -1628560235, -1628560169, -1628560366):
                        if (string.IsNullOrEmpty(dnsSdScanData.FirmwareVersion))
                        {
                            dnsSdScanData.FirmwareVersion = value;
                            _logger.LogDebug(StringResolver.GetString(-1628561005), value);
                        }
                        break;

                    case var _ when IsAnyOf(lowerKey, -1628559890):
                        // Parsed addresses go to both the device-level and the per-service address
                        // lists.
                        if (IPAddress.TryParse(value, out var ipv4))
                        {
                            dnsSdScanData.IPv4Addresses.Add(ipv4);
                            service.IPv4Addresses.Add(ipv4);
                            _logger.LogDebug(StringResolver.GetString(-1628560961), value);
                        }
                        break;

                    case var _ when IsAnyOf(lowerKey, -1628560103, -1628560124):
                        // For "fe80::1%en0", only "fe80::1" is parsed, so the stored address has
                        // no scope; the full value is what gets logged.
                        var splitIpv6 = value.Split('%'); //Strip interface scope to prevent IPAddress.TryParse re-throwing internally
                        if (!string.IsNullOrEmpty(value) && IPAddress.TryParse(splitIpv6[0], out var ipv6))
                        {
                            dnsSdScanData.IPv6Addresses.Add(ipv6);
                            service.IPv6Addresses.Add(ipv6);
                            _logger.LogDebug(StringResolver.GetString(-1628560932), value);
                        }
                        break;

                    case var _ when IsAnyOf(lowerKey, -1628560087):
                        // Numeric codes and three known strings are replaced; any other value is
                        // stored unchanged.
                        dnsSdScanData.DeviceColor = GetDeviceColor(value);
                        _logger.LogDebug(StringResolver.GetString(-1628560903), dnsSdScanData.DeviceColor);
                        break;

                    case var _ when IsAnyOf(lowerKey, -1628559917):
                        if (!string.IsNullOrEmpty(value))
                        {
                            dnsSdScanData.AssetTag = value;
                            _logger.LogDebug(StringResolver.GetString(-1628561121), dnsSdScanData.AssetTag);
                        }
                        break;
                }
            }
        }
        catch (Exception ex)
        {
            _logger.LogDebug(ex, StringResolver.GetString(-1628561115), ex.GetBaseException().Message, rec?.ToString());
        }
    }

    /// <summary>
    /// The address goes into both the device-level list and the list of the service the record was
    /// routed to.
    /// </summary>
    internal void ProcessARecord(DnsSdScanData dnsSdScanData, BonjourService service, RecordA record)
    {
        dnsSdScanData.IPv4Addresses.Add(record.Address);
        service.IPv4Addresses.Add(record.Address);
        _logger.LogDebug(StringResolver.GetString(-1628561258), record.Address);
    }

    internal void ProcessAaaaRecord(DnsSdScanData dnsSdScanData, BonjourService service, RecordAAAA record)
    {
        dnsSdScanData.IPv6Addresses.Add(record.Address);
        service.IPv6Addresses.Add(record.Address);
        _logger.LogDebug(StringResolver.GetString(-1628561248), record.Address);
    }

    /// <summary>
    /// Maps the single digits "0" to "9" and three exact strings to fixed names. Any other value,
    /// including null, is returned unchanged.
    /// </summary>
    private static string? GetDeviceColor(string? value)
    {
        return value switch
        {
            "0" => StringResolver.GetString(-1628561176),
            "1" => StringResolver.GetString(-1628561381),
            "2" => StringResolver.GetString(-1628561358),
            "3" => StringResolver.GetString(-1628561347),
            "4" => StringResolver.GetString(-1628561363),
            "5" => StringResolver.GetString(-1628561320),
            "6" => StringResolver.GetString(-1628561340),
            "7" => StringResolver.GetString(-1628561329),
            "8" => StringResolver.GetString(-1628561287),
            "9" => StringResolver.GetString(-1628561306),
            _ when value == StringResolver.GetString(-1628561203) => StringResolver.GetString(-1628553325),
            _ when value == StringResolver.GetString(-1628561162) => StringResolver.GetString(-1628553344),
            _ when value == StringResolver.GetString(-1628561153) => StringResolver.GetString(-1628553329),
            _ => value
        };
    }

    /// <summary>
    /// Uses an exact-case table entry when one exists. Otherwise it removes both fixed substrings
    /// wherever they occur and trims leading underscores, so "__foo" becomes "foo" if neither
    /// substring occurs in it. A null type gives a fixed fallback.
    /// </summary>
    private static string GetServiceDisplayName(string? serviceType)
    {
        if (serviceType != null && SERVICE_DISPLAY_NAMES.TryGetValue(serviceType, out var displayName))
        {
            return displayName;
        }

        return serviceType?.Replace(StringResolver.GetString(-1628553646), string.Empty)
                   .Replace(StringResolver.GetString(-1628553659), string.Empty)
                   .TrimStart('_')
               ?? StringResolver.GetString(-1628553608);
    }

    /// <summary>
    /// Updates the capability with the same service type, compared case-sensitively, replacing its
    /// MAC and type so the last MAC wins. If there is none, it adds a new capability with a display
    /// name.
    /// </summary>
    internal void AddMacCapability(DnsSdScanData dnsSdScanData, string serviceType, string? macAddress, MacAddressType macType)
    {
        var capability = dnsSdScanData.Capabilities.FirstOrDefault(c => c.ServiceType == serviceType);
        if (capability != null)
        {
            capability.MacAddress = macAddress;
            capability.MacType = macType;
            return;
        }

        dnsSdScanData.TryAddCapability(new DeviceCapability
        {
            ServiceType = serviceType,
            Service = GetServiceDisplayName(serviceType),
            MacAddress = macAddress,
            MacType = macType
        });
    }

    /// <summary>
    /// Null or empty returns a fixed string, and a name starting with '_' is returned whole.
    /// Otherwise it returns the text after the first character of the first separator, but only
    /// when the separator is found past index 0; a name with no separator is returned as is.
    /// </summary>
    internal static string GetBaseServiceType(string? serviceName)
    {
        if (string.IsNullOrEmpty(serviceName))
        {
            return StringResolver.GetString(-1628553626);
        }

        if (serviceName.StartsWith('_'))
        {
            return serviceName;
        }

        var separatorIndex = serviceName.IndexOf(StringResolver.GetString(-1628553855), StringComparison.Ordinal);
        if (separatorIndex > 0)
        {
            var transformed = serviceName.Substring(separatorIndex + 1);
            return transformed;
        }

        return serviceName;
    }

    /// <summary>
    /// Scans one given target; errors come back as an empty dictionary, because ScanTargetAsync
    /// catches them.
    /// </summary>
    public async Task<IDictionary<DeviceKey, DnsSdScanData>> GetDevicesViaMulticast(
        MulticastDnsTarget target,
        DnsSdClientMulticastSettings settings,
        CancellationToken cancellationToken)
    {
        return await ScanTargetAsync(target, settings, cancellationToken).ConfigureAwait(false);
    }

    /// <summary>
    /// Keeps only interfaces that are up, multicast-capable, not loopback and matched by a filter
    /// rule, then scans them in parallel. Results are merged with TryAdd, so when two interfaces
    /// produce the same key, the one that finishes first wins.
    /// </summary>
    public async Task<IDictionary<DeviceKey, DnsSdScanData>> GetDevicesViaMulticast(
        NicFilters filters,
        DnsSdClientMulticastSettings settings,
        CancellationToken cancellationToken)
    {
        var result = new ConcurrentDictionary<DeviceKey, DnsSdScanData>();

        var filteredNics = _networkInterfaceService.GetAllNetworkInterfaces()
            .Where(IsMulticastCapableInterface)
            .Select(lni => (lni, filters.IsMatch(lni, out var rule) ? rule : null))
            .Where(x => x.Item2 != null)
            .ToList();

        async ValueTask ScanNetworkInterface((LocalNetworkInterface, NicFilterRule?) filteredNic, CancellationToken ct)
        {
            var (nic, rule) = filteredNic;
            // The null-forgiving rule! depends on that Where. An empty namespace becomes null, and
            // the rule's ScopeId is carried into the target.
            var target = new MulticastDnsTarget(nic.Index, nic.Name, nic.IpAddress, nic.IpAddress.AddressFamily, string.IsNullOrEmpty(nic.NetworkNamespace) ? null : nic.NetworkNamespace, rule!.ScopeId);
            var devices = await ScanTargetAsync(target, settings, ct).ConfigureAwait(false);
            foreach (var device in devices)
            {
                result.TryAdd(device.Key, device.Value);
            }
        }

        // Each interface's failure is caught inside ScanTargetAsync, so one bad interface does not
        // stop the others; cancellation does stop the loop.
        await Parallel.ForEachAsync(filteredNics, cancellationToken, ScanNetworkInterface).ConfigureAwait(false);

        return result;
    }

    /// <summary>
    /// An interface must pass all three checks.
    /// </summary>
    private static bool IsMulticastCapableInterface(LocalNetworkInterface nic)
    {
        if (!nic.SupportsMulticast)
        {
            return false;
        }

        if (nic.OperationalStatus != OperationalStatus.Up)
        {
            return false;
        }

        if (nic.Type == NetworkInterfaceType.Loopback)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Runs both multicast rounds on one channel, then adds a MAC-only entry for every address that
    /// answered the first round but is missing from the second. An error other than cancellation
    /// discards everything for this target and returns an empty dictionary.
    /// </summary>
    private async Task<Dictionary<DeviceKey, DnsSdScanData>> ScanTargetAsync(
        MulticastDnsTarget target,
        DnsSdClientMulticastSettings settings,
        CancellationToken cancellationToken)
    {
        try
        {
            using var channel = _channelFactory.CreateChannel(target, settings);

            _logger.LogDebug(StringResolver.GetString(-1628557854), target);

            var scanContext = await QueryMulticastServices(target, settings, channel, cancellationToken);
            var serviceNames = scanContext.serviceNames;
            Dictionary<IPAddress, MacAddress?> addressMacMap = scanContext.addressMacMap;

            _logger.LogDebug(StringResolver.GetString(-1628558029), serviceNames.Count, target);

            // With no service types, the second round is skipped and even the collected MACs are
            // not returned.
            if (serviceNames.Count == 0)
            {
                _logger.LogDebug(StringResolver.GetString(-1628557962), target);
                return new Dictionary<DeviceKey, DnsSdScanData>();
            }

            var devices = await QueryDeviceDetailsForServices(serviceNames, target, settings, channel, cancellationToken).ConfigureAwait(false);

            // Devices found in the detail round keep their own data; only absent addresses get a
            // bare entry built from the first-round MAC.
            foreach (var (ipAddress, macAddress) in addressMacMap)
            {
                var key = new DeviceKey(ipAddress, target);

                if (!devices.ContainsKey(key))
                {
                    devices.TryAdd(key, new DnsSdScanData { PhysicalAddress = macAddress?.ToString() });
                }
            }

            return devices;
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            _logger.LogDebug(ex, StringResolver.GetString(-1628558195), target, ex.GetBaseException().Message);
        }

        return new Dictionary<DeviceKey, DnsSdScanData>();
    }

    /// <summary>
    /// Sends one request holding a PTR question for every service type, then collects replies.
    /// Replies from the same sender address are merged into one DnsSdScanData.
    /// </summary>
    private async Task<Dictionary<DeviceKey, DnsSdScanData>> QueryDeviceDetailsForServices(
        ICollection<string> serviceNames,
        MulticastDnsTarget target,
        DnsSdClientMulticastSettings settings,
        IMulticastDnsChannel channel,
        CancellationToken cancellationToken)
    {
        var request = CreateMulticastDnsQuery(serviceNames);
        byte[] requestPacket = request.GetData();

        try
        {
            await TimeoutHelper.ExecuteAsyncWithTimeout(async ct =>
            {
                await channel.SendAsync(requestPacket, ct);
            }, settings.SendTimeoutMilliseconds, cancellationToken).ConfigureAwait(false);
        }
        catch (TimeoutException)
        {
            _logger.LogDebug(StringResolver.GetString(-1628558349), target);
        }

        var packetDevices = new Dictionary<DeviceKey, DnsSdScanData>();

        var responses = await ReceiveMulticastResponsesAsync(channel, target, settings, cancellationToken).ConfigureAwait(false);

        _logger.LogDebug(StringResolver.GetString(-1628558544), responses.Count, target);

        foreach (var (packet, packetMacAddress) in responses)
        {
            // Each packet is parsed into its own object first; the sender's MAC seeds
            // PhysicalAddress.
            DnsSdScanData packetDevice = new DnsSdScanData { PhysicalAddress = packetMacAddress?.ToString() };
            ProcessResponse(packetDevice, packet);

            var deviceKey = new DeviceKey(packet.Server.Address, target);

            if (packetDevices.TryGetValue(deviceKey, out var value))
            {
                _logger.LogDebug(StringResolver.GetString(-1628558472), packet.Server.Address);

                // Later packets from the same sender are merged into the first one's data.
                value.Merge(packetDevice);

                continue;
            }

            packetDevices.Add(deviceKey, packetDevice);
        }

        return packetDevices;
    }

    /// <summary>
    /// Receive multicast DNS responses for a maximum of MaxReceiveTimeoutMilliseconds or no more than MinReceiveTimeoutMilliseconds without responses.
    /// </summary>
    private async Task<ICollection<(Response, MacAddress?)>> ReceiveMulticastResponsesAsync(
        IMulticastDnsChannel channel,
        MulticastDnsTarget target,
        DnsSdClientMulticastSettings settings,
        CancellationToken cancellationToken)
    {
        // Each wait is capped at the smaller of the idle limit and the time remaining overall.
        // With Max 5000 and Min 1000, a sender that replies only at 900 ms ends the loop at about
        // 1900 ms, while steady replies every 500 ms run it to 5000 ms. The idle clock starts at
        // entry, so total silence ends it after Min.
        var responses = new List<(Response, MacAddress?)>();
        DateTime lastResponseTime = DateTime.UtcNow;
        DateTime endTime = DateTime.UtcNow.AddMilliseconds(settings.MaxReceiveTimeoutMilliseconds);

        do
        {
            var now = DateTime.UtcNow;
            // The cast truncates toward zero, so less than 1 ms remaining already ends the loop.
            var millisecondsRemaining = (int)(endTime - now).TotalMilliseconds;

            if (millisecondsRemaining <= 0)
            {
                break;
            }

            // The idle check is strict; it ends the loop once more than Min milliseconds have
            // passed since the last reply.
            if (lastResponseTime < now.AddMilliseconds(-settings.MinReceiveTimeoutMilliseconds))
            {
                _logger.LogTrace(StringResolver.GetString(-1628558692), target, settings.MinReceiveTimeoutMilliseconds);
                break;
            }

            var receiveTimeout = Math.Min(
                millisecondsRemaining,
                settings.MinReceiveTimeoutMilliseconds);

            try
            {
                var received = await TimeoutHelper.ExecuteAsyncWithTimeout<MulticastResponse>(
                    async ct => await channel.ReceiveAsync(ct),
                    receiveTimeout,
                    cancellationToken).ConfigureAwait(false);

                if (received is null)
                {
                    // A null result is skipped without resetting the idle clock.
                    continue;
                }
                lastResponseTime = DateTime.UtcNow;
                var dnsResponse = new Response(received.Source, received.Payload);
                responses.Add((dnsResponse, received.SourceMac));
            }
            catch (TimeoutException)
            {
                // Timeouts just return to the top, where the idle check usually ends the loop.
                continue;
            }
            catch (Exception ex) when (ex is not OperationCanceledException)
            {
                // Receive errors are logged and the loop continues. Because the idle clock is not
                // reset, repeated errors still end the loop after Min milliseconds.
                _logger.LogDebug(ex, StringResolver.GetString(-1628558601), target, ex.GetBaseException().Message);
                continue;
            }

        } while (!cancellationToken.IsCancellationRequested);

        return responses;
    }

    /// <summary>
    /// Sends one PTR query for a fixed name and collects every non-blank answer text as a service
    /// type; the HashSet collapses exact duplicates. It also records each responding address's MAC.
    /// </summary>
    private async Task<(HashSet<string> serviceNames, Dictionary<IPAddress, MacAddress?> addressMacMap)> QueryMulticastServices(
        MulticastDnsTarget target,
        DnsSdClientMulticastSettings settings,
        IMulticastDnsChannel channel,
        CancellationToken cancellationToken)
    {
        var request = CreateMulticastDnsQuery([StringResolver.GetString(-1628557412)]);
        byte[] requestPacketBytes = request.GetData();

        try
        {
            await TimeoutHelper.ExecuteAsyncWithTimeout(async ct =>
            {
                await channel.SendAsync(requestPacketBytes, ct);
            }, settings.SendTimeoutMilliseconds, cancellationToken).ConfigureAwait(false);
        }
        catch (TimeoutException)
        {
            _logger.LogDebug(StringResolver.GetString(-1628557377), target);
        }

        Dictionary<IPAddress, MacAddress?> addressMacMap = [];
        HashSet<string> dnssdList = [];
        var responses = await ReceiveMulticastResponsesAsync(channel, target, settings, cancellationToken).ConfigureAwait(false);
        foreach ((Response response, MacAddress? macAddress) in responses)
        {
            // Responses without answers are ignored entirely, including their MAC.
            if (response.Answers.Count > 0)
            {
                if (macAddress != null)
                {
                    // TryAdd keeps the first MAC seen for an address.
                    addressMacMap.TryAdd(response.Server.Address, macAddress);
                }
                var answers = response.Answers.Select(r => r.Record);
                foreach (object serviceType in answers)
                {
                    string? serviceTypeString = serviceType.ToString();
                    if (!string.IsNullOrWhiteSpace(serviceTypeString))
                    {
                        dnssdList.Add(serviceTypeString);
                    }
                }
            }
        }

        return (dnssdList, addressMacMap);
    }

    /// <summary>
    /// Processes the answer and additional records of a multicast DNS response and updates the provided <see cref="DnsSdScanData"/>.
    /// </summary>
    /// <param name="dnsSdScanData">The device scan data to update.</param>
    /// <param name="response">The multicast DNS response.</param>
    internal void ProcessResponse(
        DnsSdScanData dnsSdScanData,
        Response response)
    {
        // With no answers, this returns before Success is set, leaving the data as it was.
        if (response.Answers.Count <= 0)
        {
            return;
        }

        foreach (var answer in response.Answers)
        {
            // Answer order matters. Each PTR answer starts a new service, and any other answer is
            // attached to the most recently added service. Non-PTR answers that come before the
            // first PTR are dropped.
            if (answer.Record is RecordPTR ptrRecord)
            {
                var serviceName = ptrRecord.ToString();
                if (!string.IsNullOrWhiteSpace(serviceName))
                {
                    var service = new BonjourService { Name = serviceName };
                    dnsSdScanData.Services.Add(service);
                    _logger.LogDebug(StringResolver.GetString(-1628553846), serviceName);
                    // The key passed on has its first label stripped, so handlers see the type
                    // without the instance part.
                    ProcessRecord(dnsSdScanData, service, StripInstanceLabel(service.Name), answer.Type, answer.Record);
                }
            }
            else
            {
                var service = dnsSdScanData.Services.LastOrDefault();
                if (service != null)
                {
                    ProcessRecord(dnsSdScanData, service, StripInstanceLabel(service.Name), answer.Type, answer.Record);
                }
            }
        }

        foreach (var additional in response.Additionals)
        {
            // Additionals attach to the first service whose name equals the record's owner name,
            // ignoring case; a null service name compares as a fixed string. Records with no
            // matching service are dropped.
            var service = dnsSdScanData.Services.FirstOrDefault(s => additional.Name.Equals(s.Name ?? StringResolver.GetString(-1628557420), StringComparison.OrdinalIgnoreCase));
            if (service != null)
            {
                ProcessRecord(dnsSdScanData, service, StripInstanceLabel(service.Name), additional.Type, additional.Record);
            }
        }

        // Set once answers exist, even if no record matched a handler.
        dnsSdScanData.Success = true;
    }

    /// <summary>
    /// Cuts everything up to and including the first character of the first separator, and returns
    /// the name unchanged when no separator is found. Unlike GetBaseServiceType, it also strips
    /// names that start with '_' or with the separator itself.
    /// </summary>
    internal static string StripInstanceLabel(string serviceType)
    {
        int index = serviceType.IndexOf(StringResolver.GetString(-1628553855), StringComparison.Ordinal);
        return index >= 0 ? serviceType[(index + 1)..] : serviceType;
    }

    /// <summary>
    /// Builds one PTR question in class IN for each name, in enumeration order. An empty input
    /// gives a request with no questions.
    /// </summary>
    private static Request CreateMulticastDnsQuery(IEnumerable<string> serviceNames)
    {
        Request request = new ();
        foreach (string serviceName in serviceNames)
        {
            request.AddQuestion(new Question(serviceName, QType.PTR, QClass.IN));
        }
        return request;
    }
}
