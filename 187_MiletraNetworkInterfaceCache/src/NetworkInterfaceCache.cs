/*
 * Caches the network interfaces and packet-capture devices for each network namespace, so that
 * callers can look up an interface or device by MAC address, IP address, name, index or
 * destination subnet. Lists are loaded on first use for each namespace, with an empty-string key
 * standing for a null namespace, and are stored as immutable snapshots that are swapped whole.
 * Every public lookup runs its query through TryGet or Get, which hold an upgradeable read lock. A
 * cache miss inside that lock upgrades to the write lock to store the new list. A network-change
 * event, or a RefreshCache call, replaces the stored snapshots under the write lock.
 */
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using Miletra.IpTools;
using Miletra.NetworkInterfaces;
using Miletra.NetworkInterfaces.Model;
using Miletra.NetworkNamespace;
using Microsoft.Extensions.Logging;
using SharpPcap.LibPcap;

namespace Miletra.NetworkInterfaceCache
{
    internal sealed class NetworkInterfaceCache : IDisposable, INetworkInterfaceCache
    {
        /// <summary>
        /// Shared by TryGet, Get and RefreshCache, both as the warning text and as the
        /// InvalidOperationException message.
        /// </summary>
        private const string LockErrorMessage = "Could not acquire lock for NetworkingInterfaceCache. This can lead to unexpected behavior, please check the code.";
        /// <summary>
        /// Every lookup takes this lock in upgradeable read mode, and the cache-fill methods then
        /// enter write mode from inside it. SupportsRecursion lets the same thread enter the lock
        /// again while it already holds it.
        /// </summary>
        private readonly ReaderWriterLockSlim _nicInfoLocker = new(LockRecursionPolicy.SupportsRecursion);
        /// <summary>
        /// Timeout in milliseconds passed to every TryEnterWriteLock call on the lock.
        /// </summary>
        private readonly int _writeLockTimeout;
        /// <summary>
        /// Timeout in milliseconds passed to every TryEnterUpgradeableReadLock call made by TryGet
        /// and Get.
        /// </summary>
        private readonly int _readLockTimeout;
        private readonly INetworkInterfaceService _networkInterfaceService;
        private readonly ILibPcapLiveDeviceListWrapper _libPcapLiveDeviceListWrapper;
        private readonly INetworkNamespaceService _networkNamespaceService;
        private readonly ILogger<NetworkInterfaceCache> _logger;

        // Caches keyed by network namespace name (empty string = host/default namespace)
        private ImmutableDictionary<string, ImmutableArray<LocalNetworkInterface>> _nicsByNamespace = ImmutableDictionary<string, ImmutableArray<LocalNetworkInterface>>.Empty;
        /// <summary>
        /// Device lists are only added on first access per namespace. RefreshCache removes one
        /// entry, and a network change clears them all, so the next lookup enumerates the devices
        /// again.
        /// </summary>
        private ImmutableDictionary<string, ImmutableArray<LibPcapLiveDevice>> _devicesByNamespace = ImmutableDictionary<string, ImmutableArray<LibPcapLiveDevice>>.Empty;

        #region Constructors

        /// <summary>
        /// Loads the host namespace before it subscribes to change events, so the first lookups
        /// normally find a cached list.
        /// </summary>
        public NetworkInterfaceCache(INetworkInterfaceService networkInterfaceService,
                                     NetworkInterfaceCacheSettings networkingInterfaceCacheSettings,
                                     ILibPcapLiveDeviceListWrapper libPcapLiveDeviceListWrapper,
                                     INetworkNamespaceService networkNamespaceService,
                                     ILogger<NetworkInterfaceCache> logger)
        {
            _networkInterfaceService = networkInterfaceService;
            _libPcapLiveDeviceListWrapper = libPcapLiveDeviceListWrapper;
            _networkNamespaceService = networkNamespaceService;
            _logger = logger;
            _writeLockTimeout = networkingInterfaceCacheSettings.WriteLockTimeout;
            _readLockTimeout = networkingInterfaceCacheSettings.ReadLockTimeout;
            // RefreshCache catches every exception itself. If the lock or the enumeration fails
            // here, construction still succeeds with an empty cache, and lookups then fill it
            // lazily.
            RefreshCache();
            _networkInterfaceService.NetworkChanged += NetworkInterfaceServiceOnNetworkChanged;
        }

        #endregion  // Constructors

        #region Private methods

        /// <summary>
        /// Returns the cached list of LibPcapLiveDevices for the given network namespace.
        /// Populates the cache on first access for each namespace.
        /// </summary>
        private ImmutableArray<LibPcapLiveDevice> GetDevicesForNamespace(string? networkNamespace)
        {
            // Null and the empty string map to the same cache entry.
            string key = networkNamespace ?? string.Empty;

            // This fast path reads without the lock. That works because the field always refers to
            // a complete immutable dictionary, which is swapped whole and never mutated in place.
            // A default (uninitialized) array counts as a miss.
            if (_devicesByNamespace.TryGetValue(key, out var cached) && !cached.IsDefault)
                return cached;

            // The enumeration runs before the write lock is taken. The lock is held only for the
            // short store step, not for the device scan.
            var devices = _networkNamespaceService.ExecuteInNamespaceIfNeeded(key, () => _libPcapLiveDeviceListWrapper.New())
                                                  .ToImmutableArray();

            if (_nicInfoLocker.TryEnterWriteLock(_writeLockTimeout))
            {
                try
                {
                    // A second check inside the write lock: if another thread stored a list first,
                    // its list is returned. That keeps every caller on the single stored instance.
                    if (_devicesByNamespace.TryGetValue(key, out cached) && !cached.IsDefault)
                        return cached;

                    _devicesByNamespace = _devicesByNamespace.SetItem(key, devices);
                }
                finally
                {
                    _nicInfoLocker.ExitWriteLock();
                }
            }
            else
            {
                // On timeout, the freshly built list is still returned but not stored, so the next
                // call for this namespace enumerates again.
                _logger.LogWarning("Could not acquire write lock to cache devices for namespace '{Namespace}'", key);
            }

            return devices;
        }

        /// <summary>
        /// Returns the cached list of NICs for the given network namespace.
        /// Populates the cache on first access for each namespace.
        /// </summary>
        private IReadOnlyList<LocalNetworkInterface> GetNicsForNamespace(string? networkNamespace)
        {
            // Same double-checked pattern as GetDevicesForNamespace, but for interfaces.
            string key = networkNamespace ?? string.Empty;

            if (_nicsByNamespace.TryGetValue(key, out var cached) && !cached.IsDefault)
                return cached;

            // The original nullable namespace is passed to the service, and only the cache uses
            // the empty-string key.
            var nics = _networkInterfaceService.GetActiveNetworkInterfaces(networkNamespace: networkNamespace).ToImmutableArray();

            if (_nicInfoLocker.TryEnterWriteLock(_writeLockTimeout))
            {
                try
                {
                    if (_nicsByNamespace.TryGetValue(key, out cached) && !cached.IsDefault)
                        return cached;

                    _nicsByNamespace = _nicsByNamespace.SetItem(key, nics);
                }
                finally
                {
                    _nicInfoLocker.ExitWriteLock();
                }
            }
            else
            {
                _logger.LogWarning("Could not acquire write lock to cache NICs for namespace '{Namespace}'", key);
            }

            return nics;
        }

        #endregion Private methods

        #region IsLocalIpAddress

        /// <inheritdoc cref="INetworkInterfaceCache.IsInSameSubnet(Miletra.IpTools.NetAddress,string?)"/>
        public bool IsInSameSubnet(NetAddress ipAddress, string? networkNamespace = null)
        {
            // True only when a cached interface of the matching address family is found for the
            // address. A link-local address always gives false.
            return TryGetNicForDestinationIpAddress(ipAddress, out _, networkNamespace);
        }

        /// <inheritdoc cref="INetworkInterfaceCache.IsInSameSubnet(System.Net.IPAddress,string?)"/>
        public bool IsInSameSubnet(IPAddress ipAddress, string? networkNamespace = null)
        {
            return TryGetNicForDestinationIpAddress(ipAddress, out _, networkNamespace);
        }

        #endregion IsLocalIpAddress

        #region GetNicInfo

        /// <inheritdoc cref="INetworkInterfaceCache.TryGetNic(NetworkInterfaceFilter, out LocalNetworkInterface?)"/>
        public bool TryGetNic(NetworkInterfaceFilter filter, [NotNullWhen(true)] out LocalNetworkInterface? nicInfo)
        {
            // The filter fields are checked in a fixed order: MAC address, local IP, index, name,
            // then destination IP. The first field that is set decides the lookup, and the fields
            // after it are ignored.
            string? ns = filter.NetworkNamespace;

            if (filter.NicMacAddress is not null)
                return TryGetNicForMacAddress(filter.NicMacAddress, out nicInfo, ns);

            if (filter.NicIp is not null)
                return TryGetNicForLocalIpAddress(filter.NicIp, out nicInfo, ns);

            // For example, with NicIndex 3 and no address family, the IPv4 entry with index 3 is
            // returned if one exists; otherwise the IPv6 entry with that index is tried.
            if (filter.NicIndex is not null)
            {
                if (filter.NicAddressFamily.HasValue)
                    return TryGetNicForIndex(filter.NicIndex.Value, out nicInfo, filter.NicAddressFamily.Value, ns);

                if (TryGetNicForIndex(filter.NicIndex.Value, out nicInfo, AddressFamily.InterNetwork, ns))
                    return true;

                return TryGetNicForIndex(filter.NicIndex.Value, out nicInfo, AddressFamily.InterNetworkV6, ns);
            }

            // A name made of only whitespace counts as not set, so the check falls through to the
            // destination-IP check.
            if (!string.IsNullOrWhiteSpace(filter.NicName))
            {
                if (filter.NicAddressFamily.HasValue)
                    return TryGetNicForName(filter.NicName!, out nicInfo, filter.NicAddressFamily.Value, ns);

                if (TryGetNicForName(filter.NicName!, out nicInfo, AddressFamily.InterNetwork, ns))
                    return true;

                return TryGetNicForName(filter.NicName!, out nicInfo, AddressFamily.InterNetworkV6, ns);
            }

            if (filter.DestinationIpAddress is not null)
                return TryGetNicForDestinationIpAddress(filter.DestinationIpAddress, out nicInfo, ns);

            // Reached when no filter field is set.
            nicInfo = null;
            return false;
        }

        #region For destination IP

        /// <inheritdoc cref="INetworkInterfaceCache.TryGetNicForDestinationIpAddress(Miletra.IpTools.NetAddress,out Miletra.NetworkInterfaces.Model.LocalNetworkInterface?,string?)"/>
        public bool TryGetNicForDestinationIpAddress(NetAddress ipAddress, [NotNullWhen(true)] out LocalNetworkInterface? nic, string? networkNamespace = null)
        {
            // The query runs inside TryGet, so the lock is held both while the namespace list
            // loads and while it is searched.
            return TryGet(() =>
            {
                var nics = GetNicsForNamespace(networkNamespace);
                // The address family is derived from IsIpV6 so that only interfaces of the same
                // family are compared. A link-local destination skips the search and yields null,
                // which gives false.
                return !ipAddress.IsLinkLocal
                    ? nics.FirstOrDefault(x => x.AddressFamily == (ipAddress.IsIpV6 ? AddressFamily.InterNetworkV6 : AddressFamily.InterNetwork) && ipAddress.IsIpAddressInSameSubnet(x.IpAddress, x.IpSubnetMask))
                    : null;
            }, out nic);
        }

        /// <inheritdoc cref="INetworkInterfaceCache.TryGetNicForDestinationIpAddress(System.Net.IPAddress,out Miletra.NetworkInterfaces.Model.LocalNetworkInterface?,string?)"/>
        public bool TryGetNicForDestinationIpAddress(IPAddress ipAddress, [NotNullWhen(true)] out LocalNetworkInterface? nic, string? networkNamespace = null)
        {
            return TryGet(() =>
            {
                var nics = GetNicsForNamespace(networkNamespace);
                // Same rule as the NetAddress overload, with the family taken directly from
                // IPAddress.AddressFamily.
                return !ipAddress.IsLinkLocal()
                    ? nics.FirstOrDefault(x => x.AddressFamily == ipAddress.AddressFamily && ipAddress.IsIpAddressInSameSubnet(x.IpAddress, x.IpSubnetMask))
                    : null;
            }, out nic);
        }

        /// <inheritdoc cref="INetworkInterfaceCache.GetNicForDestinationIpAddress(System.Net.IPAddress,string?)" />
        public LocalNetworkInterface GetNicForDestinationIpAddress(IPAddress ipAddress, string? networkNamespace = null)
        {
            // The link-local check sits inside the First predicate here. A link-local address
            // therefore matches nothing, and First throws InvalidOperationException, just as it
            // does when no subnet matches.
            return Get(() => GetNicsForNamespace(networkNamespace).First(x => x.AddressFamily == ipAddress.AddressFamily && ipAddress.IsIpAddressInSameSubnet(x.IpAddress, x.IpSubnetMask) && !ipAddress.IsLinkLocal()));
        }

        #endregion For destination IP

        #region For MAC Address

        /// <inheritdoc cref="INetworkInterfaceCache.TryGetNicForMacAddress(System.Net.NetworkInformation.PhysicalAddress,Miletra.NetworkInterfaces.Model.LocalNetworkInterface?,string?)" />
        public bool TryGetNicForMacAddress(PhysicalAddress macAddress, [NotNullWhen(true)] out LocalNetworkInterface? nic, string? networkNamespace = null)
        {
            // PhysicalAddress equality compares the address bytes. The first interface entry
            // carrying that MAC is returned, whatever its address family.
            return TryGet(() => GetNicsForNamespace(networkNamespace).FirstOrDefault(x => x.MacAddress.Equals(macAddress)), out nic);
        }

        /// <inheritdoc cref="INetworkInterfaceCache.GetNicForMacAddress(System.Net.NetworkInformation.PhysicalAddress,string?)" />
        public LocalNetworkInterface GetNicForMacAddress(PhysicalAddress macAddress, string? networkNamespace = null)
        {
            return Get(() => GetNicsForNamespace(networkNamespace).First(x => x.MacAddress.Equals(macAddress)));
        }

        #endregion For MAC Address

        #region For local IP Address

        /// <inheritdoc cref="INetworkInterfaceCache.TryGetNicForLocalIpAddress(System.Net.IPAddress,Miletra.NetworkInterfaces.Model.LocalNetworkInterface?,string?)" />
        public bool TryGetNicForLocalIpAddress(IPAddress localIpAddress, [NotNullWhen(true)] out LocalNetworkInterface? nic, string? networkNamespace = null)
        {
            // An exact match on the interface's own address, not a subnet test.
            return TryGet(() => GetNicsForNamespace(networkNamespace).FirstOrDefault(x => x.IpAddress.Equals(localIpAddress)), out nic);
        }

        /// <inheritdoc cref="INetworkInterfaceCache.GetNicForLocalIpAddress(System.Net.IPAddress,string?)" />
        public LocalNetworkInterface GetNicForLocalIpAddress(IPAddress localIpAddress, string? networkNamespace = null)
        {
            return Get(() => GetNicsForNamespace(networkNamespace).First(x => x.IpAddress.Equals(localIpAddress)));
        }

        #endregion For local IP Address

        #region For nic name

        /// <inheritdoc cref="INetworkInterfaceCache.TryGetNicForName(string,Miletra.NetworkInterfaces.Model.LocalNetworkInterface?,AddressFamily,string?)" />
        public bool TryGetNicForName(string name, [NotNullWhen(true)] out LocalNetworkInterface? nic, AddressFamily addressFamily = AddressFamily.InterNetwork, string? networkNamespace = null)
        {
            // The name comparison ignores case, and the family defaults to IPv4. An interface that
            // has only IPv6 entries is found only when InterNetworkV6 is passed.
            return TryGet(() => GetNicsForNamespace(networkNamespace).FirstOrDefault(x => x.AddressFamily == addressFamily && x.Name.Equals(name, StringComparison.OrdinalIgnoreCase)), out nic);
        }

        /// <inheritdoc cref="INetworkInterfaceCache.GetNicForName(string,AddressFamily,string?)" />
        public LocalNetworkInterface GetNicForName(string name, AddressFamily addressFamily = AddressFamily.InterNetwork, string? networkNamespace = null)
        {
            return Get(() => GetNicsForNamespace(networkNamespace).First(x => x.AddressFamily == addressFamily && x.Name.Equals(name, StringComparison.OrdinalIgnoreCase)));
        }

        #endregion For nic name

        #region For nic index

        /// <inheritdoc cref="INetworkInterfaceCache.TryGetNicForIndex(int,Miletra.NetworkInterfaces.Model.LocalNetworkInterface?,AddressFamily,string?)" />
        public bool TryGetNicForIndex(int index, [NotNullWhen(true)] out LocalNetworkInterface? nic, AddressFamily addressFamily = AddressFamily.InterNetwork, string? networkNamespace = null)
        {
            // The index alone does not identify an entry here: the family must also match, because
            // the list can hold separate IPv4 and IPv6 entries for one interface.
            return TryGet(() => GetNicsForNamespace(networkNamespace).FirstOrDefault(x => x.AddressFamily == addressFamily && x.Index == index), out nic);
        }

        /// <inheritdoc cref="INetworkInterfaceCache.GetNicForIndex(int,AddressFamily,string?)" />
        public LocalNetworkInterface GetNicForIndex(int index, AddressFamily addressFamily = AddressFamily.InterNetwork, string? networkNamespace = null)
        {
            return Get(() => GetNicsForNamespace(networkNamespace).First(x => x.AddressFamily == addressFamily && x.Index == index));
        }

        #endregion For nic index

        #endregion GetNicInfo

        #region GetDeviceInfo

        /// <inheritdoc cref="INetworkInterfaceCache.TryGetDeviceForMacAddress(System.Net.NetworkInformation.PhysicalAddress,SharpPcap.LibPcap.LibPcapLiveDevice?,string?)" />
        public bool TryGetDeviceForMacAddress(PhysicalAddress macAddress, [NotNullWhen(true)] out LibPcapLiveDevice? device, string? networkNamespace = null)
        {
            // Devices that report no MAC address never match, because the null case turns into
            // false.
            return TryGet(() => GetDevicesForNamespace(networkNamespace).FirstOrDefault(d => d.MacAddress?.Equals(macAddress) ?? false), out device);
        }

        /// <inheritdoc cref="INetworkInterfaceCache.GetDeviceForMacAddress(System.Net.NetworkInformation.PhysicalAddress,string?)" />
        public LibPcapLiveDevice GetDeviceForMacAddress(PhysicalAddress macAddress, string? networkNamespace = null)
        {
            return Get(() => GetDevicesForNamespace(networkNamespace).First(d => d.MacAddress?.Equals(macAddress) ?? false));
        }

        /// <inheritdoc cref="INetworkInterfaceCache.TryGetDeviceByName(string,SharpPcap.LibPcap.LibPcapLiveDevice?,string?)" />
        public bool TryGetDeviceByName(string name, [NotNullWhen(true)] out LibPcapLiveDevice? device, string? networkNamespace = null)
        {
            // Device names are compared ordinally, ignoring case.
            return TryGet(() => GetDevicesForNamespace(networkNamespace).FirstOrDefault(d => d.Name.Equals(name, StringComparison.OrdinalIgnoreCase)), out device);
        }

        /// <inheritdoc cref="INetworkInterfaceCache.GetDeviceByName(string,string?)" />
        public LibPcapLiveDevice GetDeviceByName(string name, string? networkNamespace = null)
        {
            return Get(() => GetDevicesForNamespace(networkNamespace).First(d => d.Name.Equals(name, StringComparison.OrdinalIgnoreCase)));
        }

        /// <inheritdoc cref="INetworkInterfaceCache.TryGetDeviceForNic(Miletra.NetworkInterfaces.Model.LocalNetworkInterface,SharpPcap.LibPcap.LibPcapLiveDevice?)" />
        public bool TryGetDeviceForNic(LocalNetworkInterface nic, [NotNullWhen(true)] out LibPcapLiveDevice? device)
        {
            return TryGet(
                        () =>
                        {
                            // The namespace comes from the interface itself, so the device is
                            // searched in the same namespace the interface was enumerated from.
                            var ns = nic.NetworkNamespace;
                            var devices = GetDevicesForNamespace(ns);

                            // An interface with a real MAC is matched on it. An interface whose
                            // MAC equals PhysicalAddress.None is instead paired with the first
                            // device that reports no MAC at all.
                            if (!nic.MacAddress.Equals(PhysicalAddress.None))
                                return devices.FirstOrDefault(d => d.MacAddress?.Equals(nic.MacAddress) ?? false);

                            return devices.FirstOrDefault(d => d.MacAddress == null);
                        }, out device);
        }

        /// <inheritdoc cref="INetworkInterfaceCache.GetDeviceForNic(Miletra.NetworkInterfaces.Model.LocalNetworkInterface)" />
        public LibPcapLiveDevice GetDeviceForNic(LocalNetworkInterface nic)
        {
            return Get(
                        () =>
                        {
                            var ns = nic.NetworkNamespace;
                            var devices = GetDevicesForNamespace(ns);

                            // Same pairing rule as TryGetDeviceForNic, but First throws
                            // InvalidOperationException when no device fits.
                            if (!nic.MacAddress.Equals(PhysicalAddress.None))
                                return devices.First(d => d.MacAddress?.Equals(nic.MacAddress) ?? false);

                            return devices.First(d => d.MacAddress == null);
                        });
        }

        #region For local and destination IP

        /// <inheritdoc cref="INetworkInterfaceCache.TryGetDeviceForIp(System.Net.IPAddress,System.Net.IPAddress,SharpPcap.LibPcap.LibPcapLiveDevice?,string?)" />
        public bool TryGetDeviceForIp(IPAddress targetIpAddress, IPAddress localIpAddress, [NotNullWhen(true)] out LibPcapLiveDevice? device, string? networkNamespace = null)
        {
            // Without a local address, the interface is chosen by the target's subnet. With one,
            // the interface owning that exact address is used, and the target is then used only
            // for logging.
            bool nicResult = localIpAddress is null
                                                ? TryGetNicForDestinationIpAddress(targetIpAddress, out var nic, networkNamespace)
                                                : TryGetNicForLocalIpAddress(localIpAddress, out nic, networkNamespace);

            // When no interface is found, the device lookup is skipped and false is returned.
            if (!nicResult || nic is null)
            {
                device = null;
                _logger.LogDebug("Could not determine the correct network interface to use for IP {IpAddress}.", targetIpAddress);
                return false;
            }

            // The device is searched in the interface's own namespace rather than in the argument,
            // though both come from the same cache entry.
            return TryGetDeviceForMacAddress(nic.MacAddress, out device, networkNamespace: nic.NetworkNamespace);
        }

        /// <inheritdoc cref="INetworkInterfaceCache.GetDeviceForIp(System.Net.IPAddress,System.Net.IPAddress,string?)" />
        public LibPcapLiveDevice GetDeviceForIp(IPAddress targetIpAddress, IPAddress localIpAddress, string? networkNamespace = null)
        {
            // Exceptions from either Get call, whether a lock timeout or no matching entry, pass
            // through to the caller unchanged.
            var nic = localIpAddress is null ? GetNicForDestinationIpAddress(targetIpAddress, networkNamespace) : GetNicForLocalIpAddress(localIpAddress, networkNamespace);
            return GetDeviceForMacAddress(nic.MacAddress, networkNamespace: nic.NetworkNamespace);
        }

        #endregion For local and destination IP
        #endregion GetDeviceInfo

        #region Locking

        /// <summary>
        /// Runs the query under an upgradeable read lock, so a cache miss inside the query can move
        /// up to the write lock. Only one thread at a time can hold upgradeable mode, so lookups
        /// run one after another.
        /// </summary>
        private bool TryGet<T>(Func<T?> getItem, [NotNullWhen(true)] out T? item) where T : class
        {
            // Set before the lock attempt so that the out value is null on every early return.
            item = default;
            bool isLockTaken = false;
            try
            {
                // Taken inside the try, and the finally releases the lock only when this call
                // actually acquired it.
                isLockTaken = _nicInfoLocker.TryEnterUpgradeableReadLock(_readLockTimeout);
                if (!isLockTaken)
                {
                    _logger.LogWarning(LockErrorMessage);
                    return false;
                }
                item = getItem.Invoke();
                // A null result from the query is reported as false, not as an error.
                return item is not null;
            }
            finally
            {
                if (isLockTaken)
                    _nicInfoLocker.ExitUpgradeableReadLock();
            }
        }

        /// <summary>
        /// Unlike TryGet, a lock timeout throws here instead of returning. Exceptions from the
        /// query also propagate, and the lock is released first.
        /// </summary>
        private T Get<T>(Func<T> getItem)
        {
            bool isLockTaken = false;
            try
            {
                isLockTaken = _nicInfoLocker.TryEnterUpgradeableReadLock(_readLockTimeout);
                if (isLockTaken)
                {
                    return getItem.Invoke();
                }
                _logger.LogWarning(LockErrorMessage);
                throw new InvalidOperationException(LockErrorMessage);
            }
            finally
            {
                if (isLockTaken)
                    _nicInfoLocker.ExitUpgradeableReadLock();
            }
        }

        #endregion Locking


        #region IDisposable

        /// <summary>
        /// Rebuilds only the host-namespace interface list and drops the lists for every other
        /// namespace, along with every device list. Those are loaded again lazily on their next
        /// lookup.
        /// </summary>
        private void NetworkInterfaceServiceOnNetworkChanged(object? sender, EventArgs e)
        {
            bool isLockTaken = false;
            try
            {
                isLockTaken = _nicInfoLocker.TryEnterWriteLock(_writeLockTimeout);
                if (!isLockTaken)
                {
                    _logger.LogWarning("Could not acquire write lock during network change event");
                    return;
                }
                // Enumerates with no namespace argument, so the result is stored under the
                // empty-string key.
                var allNics = _networkInterfaceService.GetActiveNetworkInterfaces();
                // The new dictionaries are assigned only after enumeration succeeds. If
                // GetActiveNetworkInterfaces throws, the old snapshots stay in place.
                _nicsByNamespace = ImmutableDictionary<string, ImmutableArray<LocalNetworkInterface>>.Empty
                    .SetItem(string.Empty, ImmutableCollectionsMarshal.AsImmutableArray(allNics.ToArray()));
                _devicesByNamespace = ImmutableDictionary<string, ImmutableArray<LibPcapLiveDevice>>.Empty;
                _logger.LogDebug("Refreshed local IP addresses because of network change");
            }
            catch (Exception ex)
            {
                // Failures are logged at debug level and not rethrown, because this runs as an
                // event handler.
                _logger.LogDebug(ex, "Error during refresh of NetworkingInterfaceCache");
            }
            finally
            {
                if (isLockTaken)
                    _nicInfoLocker.ExitWriteLock();
            }
        }

        /// <summary>
        /// Refreshes the nics and clears the cached devices for a single namespace. Performs locking.
        /// </summary>
        /// <param name="networkNamespace">The namespace to refresh. Null refreshes the default (host) namespace.</param>
        internal void RefreshCache(string? networkNamespace = null)
        {
            // Only this namespace's entries are touched, and every other namespace keeps its
            // cached lists.
            string key = networkNamespace ?? string.Empty;
            bool isLockTaken = false;
            try
            {
                isLockTaken = _nicInfoLocker.TryEnterWriteLock(_writeLockTimeout);
                if (!isLockTaken)
                {
                    // This exception is caught by the catch block below and only logged, so
                    // callers never see a lock timeout from this method.
                    throw new InvalidOperationException(LockErrorMessage);
                }
                var nics = _networkInterfaceService.GetActiveNetworkInterfaces(networkNamespace: networkNamespace);
                _nicsByNamespace = _nicsByNamespace.SetItem(key, ImmutableCollectionsMarshal.AsImmutableArray(nics.ToArray()));
                // Removing the device entry, rather than enumerating the devices here, defers the
                // device scan to the next device lookup in this namespace.
                _devicesByNamespace = _devicesByNamespace.Remove(key);
                _logger.LogDebug("Refreshed local IP addresses for namespace '{Namespace}' because of network change", key);
            }
            catch (Exception ex)
            {
                _logger.LogDebug(ex, "Error during refresh of NetworkingInterfaceCache for namespace '{Namespace}'", key);
            }
            finally
            {
                if (isLockTaken)
                    _nicInfoLocker.ExitWriteLock();
            }
        }

        /// <summary>
        /// Managed cleanup only, so a call with false does nothing.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!disposing)
                return;
            // Unsubscribes before disposing the lock, so that no new change event reaches the
            // handler after the lock is gone.
            _networkInterfaceService.NetworkChanged -= NetworkInterfaceServiceOnNetworkChanged;
            _nicInfoLocker.Dispose();
        }

        /// <summary>
        /// Releases the event subscription and the lock.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        #endregion // IDisposable
    }
}
