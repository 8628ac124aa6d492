/*
 * Keeps a cached snapshot of the host's interfaces, with one entry per unicast address or one
 * address-less entry when a NIC's IP properties cannot be read. The snapshot is built in the
 * constructor and rebuilt by a one-shot timer after change notifications. OnNetworkChanged arms
 * that timer and re-arms it on each notification until the throttle window, counted from the first
 * notification of a burst, has passed. TimerCallback then resets the window, rebuilds the
 * snapshot, swaps it under the cache lock and raises NetworkChanged. Queries with a non-empty
 * namespace skip the cache and enumerate inside that namespace on every call.
 */
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;
using Miletra.IpTools;
using Miletra.NetworkInterfaces.Model;
using Miletra.NetworkNamespace;

namespace Miletra.NetworkInterfaces;

// we exclude it because its way to complex to write tests for all combinations.
[ExcludeFromCodeCoverage]
public sealed class NetworkInterfaceService : INetworkInterfaceService
{
    private readonly object _cacheLock = new();
    private readonly INetworkChangeDetector _networkChangeDetector;
    private readonly INetworkNamespaceService _networkNamespaceService;
    /// <summary>
    /// Serializes OnNetworkChanged, the reset in TimerCallback and Dispose, so _timerStartedTicks,
    /// _disposed and the timer state change together.
    /// </summary>
    private readonly object _timerLock = new();
    /// <summary>
    /// Holds only default-namespace entries of every family, including down and loopback
    /// interfaces; GetActiveNetworkInterfaces filters those out at read time.
    /// </summary>
    private ImmutableArray<LocalNetworkInterface> _localNetworkInterfacesCache;
    private readonly long _timerThrottleTimespanTicks;
    private readonly TimeSpan _settingsDebounceInterval;
    private readonly Timer _timer;
    /// <summary>
    /// UTC ticks of the first notification in the current burst; 0 means no burst is pending.
    /// </summary>
    private long _timerStartedTicks;
    private bool _disposed;
    private readonly ILogger<NetworkInterfaceService> _logger;

    public event EventHandler<EventArgs>? NetworkChanged;

    public NetworkInterfaceService(INetworkChangeDetector networkChangeDetector, INetworkNamespaceService networkNamespaceService, NetworkInterfaceServiceSettings settings, ILogger<NetworkInterfaceService> logger)
    {
        _networkChangeDetector = networkChangeDetector;
        _networkNamespaceService = networkNamespaceService;
        _timerThrottleTimespanTicks = TimeSpan.FromMilliseconds(settings.TimerThrottleIntervalInMilliseconds).Ticks;
        _settingsDebounceInterval = TimeSpan.FromMilliseconds(settings.TimerDebounceIntervalInMilliseconds);
        // Created disarmed with infinite due time and period; only OnNetworkChanged arms it.
        _timer = new Timer(TimerCallback, null, Timeout.Infinite, Timeout.Infinite);
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _logger.LogDebug("Network interface service initialized.");
        // The cache is filled before the subscription below, so no timer callback can run before
        // it exists.
        _localNetworkInterfacesCache = GetActiveNetworkInterfacesInternal(null, null).AsSpan().ToArray().ToImmutableArray();
        _networkChangeDetector.NetworkChanged += OnNetworkChanged;
    }

    private void TimerCallback(object? state)
    {
        lock (_timerLock)
        {
            if (_disposed)
            {
                return;
            }
            // The timer is stopped and the window cleared before the rebuild, so a notification
            // that arrives during the rebuild starts a new burst and schedules another rebuild.
            _timer.Change(Timeout.Infinite, Timeout.Infinite);
            _timerStartedTicks = 0;
        }

        // Enumeration runs outside both locks, so readers and notification handling are not
        // blocked while it runs.
        var updatedActive = GetActiveNetworkInterfacesInternal(null, null);
        lock (_cacheLock)
        {
            _localNetworkInterfacesCache = updatedActive;
        }

        // Raised after the swap, on the timer thread, so handlers that query the service see the
        // new snapshot.
        NetworkChanged?.Invoke(this, EventArgs.Empty);
    }

    public NetworkInterface[] GetRawNetworkInterfaces(string? networkNamespace = null)
    {
        // Unfiltered and uncached; every call enumerates again.
        return _networkNamespaceService.ExecuteInNamespaceIfNeeded(networkNamespace, NetworkInterface.GetAllNetworkInterfaces);
    }

    public IReadOnlyList<LocalNetworkInterface> GetAllNetworkInterfaces(string? networkNamespace = null)
    {
        // A namespace query is enumerated fresh and, unlike the active query, keeps down and
        // loopback entries.
        if (!string.IsNullOrEmpty(networkNamespace))
        {
            return GetActiveNetworkInterfacesInternal(networkNamespace, null);
        }

        lock (_cacheLock)
        {
            // The array is immutable, so callers can keep it; a later rebuild replaces the
            // reference instead of changing it.
            return _localNetworkInterfacesCache;
        }
    }

    public IReadOnlyList<LocalNetworkInterface> GetActiveNetworkInterfaces(AddressFamily? family = null, string? networkNamespace = null)
    {
        IEnumerable<LocalNetworkInterface> nics;
        if (!string.IsNullOrEmpty(networkNamespace))
        {
            nics = GetActiveNetworkInterfacesInternal(networkNamespace, family);
        }
        else
        {
            lock (_cacheLock)
            {
                nics = _localNetworkInterfacesCache;
                if (family.HasValue)
                {
                    // Layer-2-only entries have Unspecified family, so any family filter drops
                    // them.
                    nics = nics.Where(nic => nic.AddressFamily == family);
                }

                // ToList runs inside the lock, so the filtered list is built from one snapshot.
                return nics.Where(nic => nic.OperationalStatus == OperationalStatus.Up
                                         && nic.Type != NetworkInterfaceType.Loopback)
                           .ToList();
            }
        }

        // In the namespace path the family filter was already applied during enumeration.
        return nics.Where(nic => nic.OperationalStatus == OperationalStatus.Up
                                 && nic.Type != NetworkInterfaceType.Loopback)
                   .ToList();
    }

    private void OnNetworkChanged(object? sender, EventArgs e)
    {
        lock (_timerLock)
        {
            if (_disposed)
            {
                return;
            }

            if (_timerStartedTicks == 0)
            {
                _timerStartedTicks = DateTime.UtcNow.Ticks;
            }
            else
            {
                // Example with the defaults 3000/10000 ms: notifications every 2 s keep pushing
                // the timer back, calls after 10 s return without re-arming, and the rebuild fires
                // at most about 13 s after the first notification.
                if (DateTime.UtcNow.Ticks - _timerStartedTicks > _timerThrottleTimespanTicks)
                {
                    return;
                }
            }

            // Each accepted call restarts the due time; the infinite period keeps the timer
            // one-shot.
            _timer.Change(_settingsDebounceInterval, System.Threading.Timeout.InfiniteTimeSpan);
        }
    }

    private ImmutableArray<LocalNetworkInterface> GetActiveNetworkInterfacesInternal(string? networkNamespace, AddressFamily? family)
    {
        _logger.LogDebug("Getting active network interfaces for namespace {ns} and family {family}", networkNamespace, family);
        // NIC enumeration and expansion run inside the requested namespace; the family filter is
        // applied to the expanded entries.
        return _networkNamespaceService.ExecuteInNamespaceIfNeeded(
            networkNamespace,
            () => NetworkInterface.GetAllNetworkInterfaces()
                .SelectMany(nic => CollectNetworkInterfaces(nic, networkNamespace))
                .Where(localNic => family == null || localNic.AddressFamily == family)
                .ToImmutableArray()
        );
    }

    private IEnumerable<LocalNetworkInterface> CollectNetworkInterfaces(NetworkInterface nic, string? networkNamespace)
    {
        _logger.LogDebug("Collecting network interface system id {nicId} mac {nicMac} for namespace {ns}", nic.Id, nic.GetPhysicalAddress(), networkNamespace);
        IPInterfaceProperties? ipProperties = null;
        // C# forbids yield return inside a try block that has a catch clause, so the outcome is
        // carried out in a flag.
        bool failed;
        try
        {
            ipProperties = nic.GetIPProperties();
            failed = false;
        }
        catch (NetworkInformationException)
        {
            failed = true;
        }

        if (failed)
        {
            // Only address information was unreadable, so the NIC still yields one entry built
            // from its name, MAC and status.
            yield return CreateLayer2OnlyNetworkInterface(nic, networkNamespace);
        }
        else
        {
            // One entry per unicast address; addresses whose family is neither IPv4 nor IPv6 map
            // to null and are skipped.
            foreach (var unicastAddress in ipProperties!.UnicastAddresses)
            {
                var localNic = MapToLocalNetworkInterface(nic, unicastAddress, ipProperties, networkNamespace);
                if (localNic is not null)
                {
                    yield return localNic;
                }
            }
        }
    }

    private LocalNetworkInterface CreateLayer2OnlyNetworkInterface(NetworkInterface nic, string? networkNamespace)
    {
        _logger.LogDebug("Network Interface (no IP interface index available in this implementation), SystemInterfaceId {systemInterfaceId}, NetworkNamespace {networkNamespace}, Ip (NONE), mac {Mac}", nic.Id, networkNamespace, nic.GetPhysicalAddress());
        // Placeholders mark the missing IP layer: index -1, IPAddress.None addresses, prefix 0,
        // Unspecified family and empty gateway and DNS sets.
        return new LocalNetworkInterface
        {
            Index = -1,
            Name = nic.Name,
            Type = nic.NetworkInterfaceType,
            Gateways = new HashSet<IPAddress>(),
            DnsServers = new HashSet<IPAddress>(),
            Description = nic.Description,
            IpStart = IPAddress.None,
            IpEnd = IPAddress.None,
            IpSubnetMask = IPAddress.None,
            PrefixLength = 0,
            IpAddress = IPAddress.None,
            SystemInterfaceId = nic.Id,
            MacAddress = nic.GetPhysicalAddress(),
            AddressFamily = AddressFamily.Unspecified,
            OperationalStatus = nic.OperationalStatus,
            DnsSuffix = string.Empty,
            SupportsMulticast = nic.SupportsMulticast,
            NetworkNamespace = networkNamespace,
        };
    }

    private LocalNetworkInterface? MapToLocalNetworkInterface(NetworkInterface nic, UnicastIPAddressInformation unicastAddress, IPInterfaceProperties ipProperties, string? networkNamespace)
    {
        int index;
        IPAddress subnetMask;
        // The interface index comes from the family-specific properties; IPv4 uses the mask
        // reported by the OS, while IPv6 derives it from the prefix length.
        switch (unicastAddress.Address.AddressFamily)
        {
            case AddressFamily.InterNetwork:
                index = ipProperties.GetIPv4Properties().Index;
                subnetMask = unicastAddress.IPv4Mask;
                break;
            case AddressFamily.InterNetworkV6:
                index = ipProperties.GetIPv6Properties().Index;
                subnetMask = IpAddressExtensions.GetSubnetMask(AddressFamily.InterNetworkV6, unicastAddress.PrefixLength);
                break;
            default:
                return null;
        }

        var networkAddress = IpAddressExtensions.GetNetworkAddress(unicastAddress.Address, subnetMask);
        var broadcastAddress = IpAddressExtensions.GetBroadcastAddress(unicastAddress.Address, subnetMask);
        var startIpNum = IpAddressExtensions.ToNumber(networkAddress) + 1;
        var endIpNum = IpAddressExtensions.ToNumber(broadcastAddress) - 1;
        // When network and broadcast numbers are equal, as for a single-host mask on N, start N+1
        // exceeds end N-1; the swap yields N-1..N+1 so start never exceeds end.
        if (endIpNum < startIpNum)
        {
            (endIpNum, startIpNum) = (startIpNum, endIpNum);
        }

        _logger.LogDebug("Network Interface with index {index}, SystemInterfaceId {systemInterfaceId}, NetworkNamespace {networkNamespace}, Ip {ipAddress}, MAC {Mac}", index, nic.Id, networkNamespace, unicastAddress.Address, nic.GetPhysicalAddress());
        return new LocalNetworkInterface
        {
            Index = index,
            Name = nic.Name,
            Type = nic.NetworkInterfaceType,
            Gateways = ipProperties.GatewayAddresses.Select(x => x.Address).ToHashSet(),
            DnsServers = ipProperties.DnsAddresses.ToHashSet(),
            Description = nic.Description,
            IpStart = startIpNum.ToIpAddress(unicastAddress.Address.AddressFamily),
            IpEnd = endIpNum.ToIpAddress(unicastAddress.Address.AddressFamily),
            IpSubnetMask = subnetMask,
            PrefixLength = unicastAddress.PrefixLength,
            IpAddress = unicastAddress.Address,
            SystemInterfaceId = nic.Id,
            MacAddress = nic.GetPhysicalAddress(),
            AddressFamily = unicastAddress.Address.AddressFamily,
            OperationalStatus = nic.OperationalStatus,
            DnsSuffix = ipProperties.DnsSuffix,
            SupportsMulticast = nic.SupportsMulticast,
            NetworkNamespace = networkNamespace,
        };
    }

    public void Dispose()
    {
        lock (_timerLock)
        {
            if (_disposed)
            {
                return;
            }
            // The flag is set under the timer lock, so a later notification or timer callback
            // returns early and repeated Dispose calls do nothing.
            _disposed = true;
            _networkChangeDetector.NetworkChanged -= OnNetworkChanged;
            _timer.Dispose();
        }
    }
}
