/*
 * Answers NDP lookups on Windows by reading the operating system's IP neighbor table through
 * Iphlpapi, without sending packets. Lookup validates the target and resolves an optional local
 * NIC from the cache. It then calls ReadNeighborTable and turns each matching (MAC, interface
 * index) pair into an NdpLookupResult. The private structs mirror the native table layout so rows
 * can be marshalled by pointer. Errors other than cancellation are logged and give an empty set.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using Miletra.Logging.LogSections;
using Miletra.NetworkInterfaceCache;
using Miletra.NetworkInterfaces.Model;
using Miletra.Protocols.Ndp;
using Miletra.Protocols.Ndp.Commandline;
using Miletra.Protocols.Ndp.Model;
using Miletra.IpTools;
using Microsoft.Extensions.Logging;

#pragma warning disable CA5392 // Use DefaultDllImportSearchPaths attribute for P/Invokes
[SupportedOSPlatform("windows")]
internal sealed partial class WindowsNdpCommandClient : INdpCommandClient
{
    private readonly INetworkInterfaceCache networkInterfaceCache;
    private readonly ILogger<Ndp> logger;

    public WindowsNdpCommandClient(INetworkInterfaceCache networkInterfaceCache, ILogger<Ndp> logger)
    {
        this.networkInterfaceCache = networkInterfaceCache;
        this.logger = logger;
    }

    public ValueTask<HashSet<NdpLookupResult>> Lookup(NdpLookupTarget target, NdpClientSettings settings = null, CancellationToken cancellationToken = default)
    {
        // A non-IPv6 address gives an empty set here instead of an exception.
        if (target.IpAddress.AddressFamily != AddressFamily.InterNetworkV6)
        {
            this.logger.LogDebug("Only IPv6 addresses are supported; IP address '{ipAddress}' is not an IPv6 address", target.IpAddress);
            return ValueTask.FromResult(new HashSet<NdpLookupResult>());
        }

        // This sits outside the try, so the exception reaches the caller; an empty namespace
        // string is not null and also throws.
        if (target.NetworkNamespace != null)
        {
            throw new PlatformNotSupportedException($"Network-namespaces are not supported on Windows; target: {target}");
        }

        try
        {
            LocalNetworkInterface localNic = null;
            // Without NIC criteria localNic stays null, so all interfaces are searched and each
            // row's NIC is resolved later from its interface index.
            if (target.HasNicCriteria())
            {
                var filter = target.ToNetworkInterfaceFilter();
                // When criteria are given but no NIC matches, the lookup stops here and does not
                // fall back to searching every interface.
                if (!this.networkInterfaceCache.TryGetNic(filter, out localNic))
                {
                    this.logger.LogDebug("Could not find NIC for target '{target}'; not performing NDP lookup", target);
                    return ValueTask.FromResult(new HashSet<NdpLookupResult>());
                }
            }

            // All the work is synchronous, so the returned ValueTask is already completed.
            return ValueTask.FromResult(LookupUsingCommand(target.IpAddress, localNic, cancellationToken));
        }

        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            this.logger.LogDebug(ex, "Error during NDP lookup for target '{target}': {error}", target, ex.GetBaseException().Message);
        }

        return ValueTask.FromResult(new HashSet<NdpLookupResult>());
    }

    private HashSet<NdpLookupResult> LookupUsingCommand(IPAddress target, LocalNetworkInterface localNic, CancellationToken cancellationToken)
    {
        try
        {
            // Cancellation is checked only once, before the table is read; the native call itself
            // cannot be interrupted.
            cancellationToken.ThrowIfCancellationRequested();
            return LookupUsingCommandInternal(target, localNic);
        }

        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            this.logger.LogDebug(ex, "Error during NDP lookup for target '{0}': {error}", target, ex.GetBaseException().Message);
        }

        return new HashSet<NdpLookupResult>();
    }

    private HashSet<NdpLookupResult> LookupUsingCommandInternal(IPAddress target, LocalNetworkInterface localNic)
    {
        this.logger.LogDebug("Sending NDP lookup for target '{target}' (NIC: {nicName})...", target, localNic?.Name);

        // A null index means rows from every interface are accepted.
        var result = ReadNeighborTable(target, localNic?.Index);
        var lookupResults = new HashSet<NdpLookupResult>();

        foreach (var (physicalAddress, interfaceIndex) in result)
        {
            // With a chosen NIC every row already carries its index, so that NIC is reused;
            // otherwise the cache maps the row's index to an IPv6 NIC.
            var targetNic = localNic ?? this.networkInterfaceCache.GetNicForIndex((int) interfaceIndex, AddressFamily.InterNetworkV6);
            var isInSameSubnet = target.IsIpAddressInSameSubnet(targetNic.IpAddress, targetNic.IpSubnetMask);
            var lookupResult = new NdpLookupResult(target, targetNic.IpAddress, physicalAddress, isInSameSubnet);
            // Several rows can match, such as the same address seen on two interfaces, so more
            // than one result can come back.
            lookupResults.Add(lookupResult);
        }

        return lookupResults;
    }

    internal static HashSet<(PhysicalAddress physicalAddress, uint interfaceIndex)> ReadNeighborTable(IPAddress target, int? nicIndex)
    {
        var addressTable = new HashSet<(PhysicalAddress physicalAddress, uint interfaceIndex)>();
        // An IPv6 address fills all 16 bytes, and all 16 are compared against each row below.
        Span<byte> ipBytes = stackalloc byte[16];
        _ = target.TryWriteBytes(ipBytes, out var _);

        nint ptrTable = IntPtr.Zero;
        try
        {
            // The address family is passed as its numeric value; on success the system allocates
            // the table and ptrTable points to it.
            int result = GetIpNetTable2((ushort) target.AddressFamily, out ptrTable);
            if (result != NO_ERROR)
            {
                // Win32Exception turns the error code into a message; the finally block still
                // runs.
                throw new Win32Exception(result);
            }

            var addressTableEntries = Marshal.PtrToStructure<NeighborTable>(ptrTable);
            // Rows start at the marshalled offset of Table rather than right after NumEntries, so
            // any padding between the count and the first row is skipped.
            nint ptrRow = ptrTable + Marshal.OffsetOf<NeighborTable>("Table");
            // Each step moves by one marshalled row size, so NeighborRow must match the native row
            // layout exactly or later rows are read misaligned.
            for (int i = 0; i < addressTableEntries.NumEntries; i++, ptrRow += Marshal.SizeOf<NeighborRow>())
            {
                NeighborRow addressEntry = Marshal.PtrToStructure<NeighborRow>(ptrRow);
                // Only reachable or permanent entries are used; rows in any other state are
                // skipped.
                if (addressEntry.State is NlNeighborState.NlnsReachable or NlNeighborState.NlnsPermanent)
                {
                    // Only entries with a 6-byte hardware address are kept.
                    if (addressEntry.PhysicalAddressLength == 6)
                    {
                        // A negative nicIndex can never equal the unsigned row index, so it
                        // matches no row.
                        if (nicIndex != null && addressEntry.InterfaceIndex != nicIndex)
                        {
                            continue;
                        }

                        // Only the 16 address bytes are compared, not ScopeId, so a link-local
                        // address listed on several interfaces matches each of them.
                        if (ipBytes.SequenceEqual(addressEntry.Address.SockAddr.Address.Bytes))
                        {
                            // The native buffer holds 32 bytes, and only the first 6 form the
                            // address.
                            var hardwareAddress = new PhysicalAddress(addressEntry.PhysicalAddress.Take(6).ToArray());
                            addressTable.Add((hardwareAddress, addressEntry.InterfaceIndex));
                        }
                    }
                }
            }
        }

        finally
        {
            // ptrTable starts at zero, so when the native call never set it, nothing is freed.
            if (ptrTable != nint.Zero)
            {
                FreeMibTable(ptrTable);
            }
        }

        return addressTable;
    }

    /// <summary>
    /// Win32 success code returned by GetIpNetTable2.
    /// </summary>
    private const int NO_ERROR = 0;

    /// <summary>
    /// Field order and sequential layout must stay as they are, because native memory is read
    /// straight into these fields.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    private struct SockAddrIn6
    {
        /// <summary>
        /// AF_INET or AF_INET6
        /// </summary>
        public short Family;

        /// <summary>
        /// Port number
        /// </summary>
        public ushort Port;

        public uint IPv4;

        /// <summary>
        /// Used for IPv6
        /// </summary>
        public IN6_ADDR Address;

        public uint ScopeId;
    }

    /// <summary>
    /// SizeConst 1 marshals only the first row; the loop above reads every row by pointer
    /// arithmetic instead of through this array.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    private struct NeighborTable
    {
        /// <summary>
        /// Number of entries
        /// </summary>
        public uint NumEntries;

        /// <summary>
        /// Array of interface entries. The size is defined by the NumEntries
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
        public NeighborRow[] Table;
    }

    [StructLayout(LayoutKind.Sequential)]
    private struct NeighborAddressWrapper
    {
        public SockAddrIn6 SockAddr;
    }

    [StructLayout(LayoutKind.Sequential)]
    [SuppressMessage("Major Code Smell", "S3459:Unassigned members should be removed", Justification = "Filled by NativeMethods")]
    [SuppressMessage("Minor Code Smell", "S1144:Remove this unused private type, field, method, property, or constructor.", Justification = "Filled by NativeMethods")]
    private struct NeighborRow
    {
        public NeighborAddressWrapper Address;

        /// <summary>
        /// Interface index/index
        /// </summary>
        public uint InterfaceIndex;

        public ulong InterfaceLuid;

        /// <summary>
        /// A fixed 32-byte buffer; PhysicalAddressLength tells how many of its bytes are valid.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] PhysicalAddress;

        /// <summary>
        /// Byte length
        /// </summary>
        public uint PhysicalAddressLength;

        /// <summary>
        /// Reachability state
        /// </summary>
        public NlNeighborState State;

        public byte Flags;

        public uint ReachabilityTime;
    }

    [StructLayout(LayoutKind.Sequential)]
    [SuppressMessage("Minor Code Smell", "S1144:Remove this unused private type, field, method, property, or constructor.", Justification = "Filled by NativeMethods")]
    private struct IN6_ADDR
    {
        /// <summary>
        /// IPv6 address in byte[] format
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] Bytes;
    }

    /// <summary>
    /// LibraryImport needs partial method declarations, which is why the class is partial.
    /// </summary>
    [LibraryImport("Iphlpapi.dll")]
    private static partial int GetIpNetTable2(ushort family, out nint table);

    /// <summary>
    /// Releases the table that GetIpNetTable2 allocated; it runs in the finally block after the
    /// rows have been copied out.
    /// </summary>
    [LibraryImport("Iphlpapi.dll")]
    private static partial void FreeMibTable(nint table);
}
#pragma warning restore CA5392 // Use DefaultDllImportSearchPaths attribute for P/Invokes
