/*
 * Resolves the hardware addresses of an IPv6 neighbor by reading the Windows neighbor cache
 * through GetIpNetTable2 and turning matching rows into lookup results. Lookup wraps the
 * synchronous LookupCore in an already completed ValueTask. LookupCore rejects non-IPv6 targets,
 * maps an optional local address to an adapter through the interface cache, and passes it to
 * QueryIp6NeighborTable. That method takes raw (MAC, interface index) pairs from
 * GetNeighborEntries, which walks the unmanaged table, and adds each row's local address and
 * subnet match. The unmanaged table is released in a finally block once the OS has handed it over.
 */
using System.ComponentModel;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using Miletra.IpTools;
using Miletra.NetworkInterfaceCache;
using Miletra.NetworkInterfaces.Model;
using Miletra.Protocols.Ndp;
using Miletra.Protocols.Ndp.Model;
using Miletra.Protocols.Ndp.Services;
using Microsoft.Extensions.Logging;

/// <summary>
/// Resolves neighboring MAC addresses using the Windows native <c>GetIpNetTable2</c> API.
/// </summary>
[SupportedOSPlatform("windows")]
internal sealed partial class
    NdpNeighborClient : INdpCommandClient
{
    /// <summary>
    /// Supplies adapters by local address and by interface index, used both to pin a query to one
    /// NIC and to describe rows found on any NIC.
    /// </summary>
    private readonly INetworkInterfaceCache _nicCache;
    private readonly ILogger<NdpNeighborClient> _logger;

    public NdpNeighborClient(INetworkInterfaceCache nicCache,
        ILogger<NdpNeighborClient> logger)
    {
        _nicCache = nicCache;
        _logger = logger;
    }

    /// <summary>
    /// settings is accepted for the interface but never read here, and the work is synchronous, so
    /// the returned task is always complete; cancellation yields an empty set rather than a faulted
    /// task.
    /// </summary>
    public ValueTask<HashSet<NdpLookupResult>> Lookup(IPAddress ipAddress, IPAddress? localIpAddress = null,
        NdpClientSettings? settings = null,
        CancellationToken cancellationToken = default)
    {
        try
        {
            return ValueTask.FromResult(LookupCore(ipAddress, localIpAddress, cancellationToken));
        }
        catch (OperationCanceledException ex)
        {
            _logger.LogDebug(ex, "Lookup for {IpAddress} canceled", ipAddress);
            return ValueTask.FromResult(new HashSet<NdpLookupResult>());
        }
    }

    /// <summary>
    /// Every failure, including cancellation and Win32 errors, is logged at debug level and becomes
    /// an empty set, so an empty result covers both no match and a failed query.
    /// </summary>
    private HashSet<NdpLookupResult> LookupCore(IPAddress ipAddress, IPAddress? localIpAddress,
        CancellationToken cancellationToken)
    {
        // Only IPv6 is supported by this API, return an empty set immediately.
        if (ipAddress.AddressFamily !=
            AddressFamily.InterNetworkV6) return new HashSet<NdpLookupResult>();

        try
        {
            cancellationToken.ThrowIfCancellationRequested();
            // Without a local address nic stays null, so entries from every interface are kept and
            // each row's own adapter is resolved later.
            var nic = localIpAddress != null ? _nicCache.GetNicForLocalIpAddress(localIpAddress) : null;
            return QueryIp6NeighborTable(ipAddress, nic);
        }
        catch (OperationCanceledException ex)
        {
            _logger.LogDebug(ex, "Lookup for {ipAddress} canceled", ipAddress);
        }
        catch (Exception ex)
        {
            _logger.LogDebug(ex, "Lookup for {IpAddress} failed: {Message}", ipAddress, ex.GetBaseException().Message);
        }

        return new HashSet<NdpLookupResult>();
    }

    /// <summary>
    ///     Performs network lookup for MIB IPs.
    /// </summary>
    private HashSet<NdpLookupResult> QueryIp6NeighborTable(IPAddress ipAddress, LocalNetworkInterface? nic)
    {
        _logger.LogDebug("Querying IPv6 neighbor table for {IpAddress} via {NicName}", ipAddress, nic?.Name);

        // nic?.Index passes null when no adapter is pinned, which turns off the interface filter
        // in GetNeighborEntries.
        HashSet<(PhysicalAddress, uint)> neighbors = GetNeighborEntries(ipAddress, nic?.Index);
        var result = new HashSet<NdpLookupResult>();

        foreach (var (localPhysicalAddress, nicIndex) in neighbors)
        {
            // When a nic was given, every row already came from it; otherwise the row's interface
            // index selects the adapter, resolved for the IPv6 family.
            var entryNic = nic ?? _nicCache.GetNicForIndex((int) nicIndex, AddressFamily.InterNetworkV6);

            // True only when the target lies inside the prefix given by that adapter's address and
            // mask.
            var isSameSubnet = ipAddress.IsIpAddressInSameSubnet(entryNic.IpAddress, entryNic.IpSubnetMask);
            var data = new NdpLookupResult(ipAddress, entryNic.IpAddress, localPhysicalAddress, isSameSubnet);
            result.Add(data);
        }

        return result;
    }

    /// <summary>
    ///     Performs MIB lookup for MAC address resolution.
    /// </summary>
    /// <param name="remoteIpAddress">Target IP address to be queried</param>
    /// <param name="nicIndex">Network adapter index. Optional.</param>
    /// <returns>MAC address with NIC index <c>nicIndex</c></returns>
    /// <exception cref="Win32Exception">Fails when the OS return code is not zero. More info: https://learn.microsoft.com/en-us/windows/win32/debug/system-error-code-lookup-tool</exception>
    internal static unsafe HashSet<(PhysicalAddress LocalPhysicalAddress, uint NicIndex)>
        GetNeighborEntries(IPAddress remoteIpAddress, int? nicIndex)
    {
        var physicalAddresses =
            new HashSet<(PhysicalAddress LocalPhysicalAddress, uint NicIndex)>();

        // Sixteen bytes hold one IPv6 address; on the LookupCore path the target is always IPv6,
        // so TryWriteBytes fills the whole buffer.
        Span<byte> addressBytes = stackalloc byte[16];


        remoteIpAddress.TryWriteBytes(addressBytes, out _);
        nint msUnicastIpAddressTableReference = IntPtr.Zero;
        try
        {
            // Passing the address family makes the OS return only that family's rows; on success
            // it allocates the table and writes its address into the pointer.
            var win32ReturnCode =
                GetIpNetTable2((ushort) remoteIpAddress.AddressFamily,
                    &msUnicastIpAddressTableReference);
            if (win32ReturnCode != 0) throw new Win32Exception(win32ReturnCode);

            // Only the entry count is used from this copy; rows are read straight from unmanaged
            // memory starting at the offset of the Table field.
            var neighborTable = Marshal.PtrToStructure<NeighborTable>(msUnicastIpAddressTableReference);
            nint entryReference =
                msUnicastIpAddressTableReference + (int) Marshal.OffsetOf(typeof(NeighborTable), "Table");
            // Each step advances by the marshalled size of NeighborRow, so row i is read at the
            // Table offset plus i times that size; the interop structs must match the native row
            // layout exactly or every later row is misread.
            for (int i = 0; i < neighborTable.NumEntries; i++, entryReference += Marshal.SizeOf<NeighborRow>())
            {
                var neighborRecord = Marshal.PtrToStructure<NeighborRow>(entryReference);
                // Entries in any state other than these two are skipped.
                if (neighborRecord.State == NeighborState.Reachable ||
                    neighborRecord.State == NeighborState.Permanent)
                {
                    // Only 6-byte hardware addresses are kept, and the 32-byte buffer is cut to
                    // those six bytes below.
                    if (neighborRecord.PhysicalAddressLength == 6)
                    {
                        if (nicIndex != null && neighborRecord.InterfaceIndex != nicIndex)
                        {
                            continue;
                        }

                        // Compares all 16 address bytes but not the scope ID, so the same address
                        // cached on several interfaces yields one pair per interface.
                        if (MemoryExtensions.SequenceEqual(addressBytes,
                                neighborRecord.Address.Ipv6.Address.AddressBytes))
                        {
                            var physicalAddress = new PhysicalAddress(
                                neighborRecord.PhysicalAddress[..6].ToArray());
                            // The set is keyed on MAC and interface together: one MAC on two
                            // interfaces gives two entries, a repeat on the same interface
                            // collapses to one.
                            physicalAddresses.Add((physicalAddress, neighborRecord.InterfaceIndex));
                        }
                    }
                }
            }
        }
        finally
        {
            // Ensure used unmanaged memory is freed
            if (msUnicastIpAddressTableReference != IntPtr.Zero) FreeMibTable(msUnicastIpAddressTableReference);
        }

        return physicalAddresses;
    }

    /// <summary>
    /// ExactSpelling stops the marshaller from probing for names with an A or W suffix.
    /// </summary>
    [DllImport("Iphlpapi.dll", ExactSpelling = true)]
    internal static extern unsafe int GetIpNetTable2(ushort family, nint* table);

    /// <summary>
    /// Must receive exactly the pointer GetIpNetTable2 returned, and only once.
    /// </summary>
    [DllImport("Iphlpapi.dll")]
    private static extern void FreeMibTable(nint memoryLocation);

    #region interop structures

    /// <summary>
    ///     Table of neighbor entries for local Network Interface Cards
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    private struct NeighborTable
    {
        public uint NumEntries;

        /// <summary>
        /// Declared with a single element only to fix the field's offset; the real row count is
        /// NumEntries.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
        public NeighborRow[] Table;
    }

    /// <summary>
    ///     The MIB_IPNET_ROW2 structure (for Windows Vista and later) follows and contains an ND Cache entry.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    private struct NeighborRow
    {
        public SocketAddressInet Address;
        public uint InterfaceIndex;
        public ulong InterfaceLuid;
        /// <summary>
        /// The native buffer is always 32 bytes; PhysicalAddressLength tells how many of them are
        /// valid.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] PhysicalAddress;
        public uint PhysicalAddressLength;
        public NeighborState State;
        public byte Flags;
        public uint ReachabilityTime;
    }

    /// <summary>
    ///     The SOCKADDR_INET union is an address of the neighbor
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    private struct SocketAddressInet
    {
        /// <summary>
        /// Only the IPv6 view of the native union is declared, and its size decides where
        /// InterfaceIndex begins in each row.
        /// </summary>
        public SocketAddressIn6 Ipv6;
    }

    [StructLayout(LayoutKind.Sequential)]
    private struct Ipv6AddressBytes
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] AddressBytes;
    }

    [StructLayout(LayoutKind.Sequential)]
    private struct SocketAddressIn6
    {
        /// <summary>
        /// Field order and widths follow sockaddr_in6: family, port, flow info, sixteen address
        /// bytes, scope ID.
        /// </summary>
        public short Family;
        public ushort Port;
        public uint FlowInfo;
        public Ipv6AddressBytes Address;
        public uint ScopeId;
    }

    #endregion
}
