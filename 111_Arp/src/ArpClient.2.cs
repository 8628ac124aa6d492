/*
 * Looks up IPv4 neighbour entries (IP to MAC pairs) on Windows, first by reading the native IP net
 * table through IpHlpApi and, if that fails or throws, by running the arp command and parsing its
 * text output. ScanNetwork validates the request, optionally narrows it to one NIC taken from the
 * interface cache, then passes that NIC's index to TryGetMacEntries, which reads each raw row with
 * TryReadTable and filters it in GetMacEntryFromTableEntry. The fallback builds a command line,
 * runs it under a timeout, and ParseArpOutput turns the text into responses. Both paths collect
 * into a HashSet, so repeated entries collapse, and the async and native catch blocks let
 * OperationCanceledException through.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Miletra.CommandExecutor;
using Miletra.FluentResults;
using Miletra.IpTools;
using Miletra.Logging;
using Miletra.NetworkInterfaceCache;
using Miletra.NetworkInterfaces.Model;
using Miletra.Protocols.Arp;
using Miletra.Protocols.Arp.Model;
using Miletra.Timeout;
using Microsoft.Extensions.Logging;

[SupportedOSPlatform("windows")]
[ExcludeFromCodeCoverage]
internal sealed partial class WindowsArpScanner : IArpScanner
{
    /// <summary>
    /// Resolves NICs three ways here: from a cache filter in ScanNetwork, from a local IP in
    /// ParseArpOutput, and from a row's interface index in GetMacEntryFromTableEntry.
    /// </summary>
    private readonly INetworkInterfaceCache _networkInterfaceCache;
    private readonly ICommandExecutor _commandExecutor;
    private readonly ILogger<LogSections.Arp> _logger;

    /// <summary>
    /// Width of one native 32-bit field (4 bytes); it serves both as the size of the table's
    /// leading row count and as the unit for field offsets inside a row.
    /// </summary>
    private static readonly int s_sizeHeader = Marshal.SizeOf<int>();
    /// <summary>
    /// Stride between native rows. With sequential layout the 6-byte array is padded so the next
    /// uint sits at offset 16, giving 24 bytes, which matches the offsets TryReadTable reads.
    /// </summary>
    private static readonly int s_sizeMibIpNetRow = Marshal.SizeOf<IpNetRow>();

    public WindowsArpScanner(INetworkInterfaceCache networkInterfaceCache,
                     ICommandExecutor commandExecutor,
                     ILogger<LogSections.Arp> logger)
    {
        _networkInterfaceCache = networkInterfaceCache;
        _commandExecutor = commandExecutor;
        _logger = logger;
    }

    /// <inheritdoc />
    public async Task<HashSet<ArpLookupResponse>> ScanNetwork(IPAddress ipAddress,
                                                              ArpNetworkInterfaceFilter interfaceFilter,
                                                              string interfaceDescription,
                                                              ArpClientSettings arpClientSettings,
                                                              CancellationToken cancellationToken = default)
    {
        // A null address is allowed and means "all entries"; only a non-null, non-IPv4 address is
        // rejected, with an empty set rather than an exception.
        if (ipAddress != null && ipAddress.AddressFamily != AddressFamily.InterNetwork)
        {
            _logger.LogDebug("[Arp] Only IPv4 is supported, ignoring: '{IP}'", ipAddress);
            return [];
        }

#pragma warning disable CA1416 // Validate platform compatibility
        // A non-null description is rejected before any filter is built.
        if (interfaceDescription is not null)
        {
            throw new PlatformNotSupportedException("Interface Description is not supported for this operating system.");
        }

        // A null filter means no NIC restriction, so networkInterface stays null and both lookup
        // paths scan every interface.
        var networkInterfaceFilter = ArpNetworkInterfaceFilter.ToCacheFilter(interfaceFilter, ipAddress, interfaceDescription);

        LocalNetworkInterface? networkInterface = null;

        // When a filter exists but matches no cached NIC, the scan stops here with an empty set
        // instead of falling back to an unfiltered lookup.
        if (networkInterfaceFilter is not null &&
            !_networkInterfaceCache.TryGetNic(networkInterfaceFilter, out networkInterface))
        {
            _logger.LogDebug("[Arp] ArpNetworkInterfaceFilter was used, but no matching NIC was found: '{ArpNetworkInterfaceFilter}'", interfaceFilter);

            return [];
        }
#pragma warning restore CA1416

        try
        {
            // The NIC index narrows the native scan to rows from that interface; a null index
            // keeps rows from every interface.
            var result = TryGetMacEntries(ipAddress, (uint?)networkInterface?.Index, cancellationToken);
            // A successful native read returns even when its set is empty, so the arp command runs
            // only after a failed Result or an exception.
            if (result.IsSuccess && result.Value is not null)
            {
                return result.Value;
            }

            if (result.IsFailed)
            {
                _logger.LogDebug("[Arp] MAC resolution failed via GetIpNetTable2 and FreeMibTable: {ErrorMessage}", result.GetFirstErrorMessage());
            }
        }
        catch (Exception e) when (e is not OperationCanceledException)
        {
            _logger.LogDebug(e, "[Arp] MAC resolution failed via GetIpNetTable2 and FreeMibTable: {ErrorMessage}", e.GetBaseException().Message);
        }

        // Checked here because the native path's catch lets cancellation through only when it is
        // thrown; this stops a cancelled scan before the external command starts.
        cancellationToken.ThrowIfCancellationRequested();

        return await TryGetMacEntriesFromArpCommandAsync(ipAddress, networkInterface, arpClientSettings, cancellationToken);
    }

    /// <summary>
    /// Wraps the command path so that any non-cancellation failure, in running or in parsing, ends
    /// as an empty set.
    /// </summary>
    private async Task<HashSet<ArpLookupResponse>> TryGetMacEntriesFromArpCommandAsync(IPAddress? ipAddress,
                                                                                       LocalNetworkInterface? networkInterface,
                                                                                       ArpClientSettings arpClientSettings,
                                                                                       CancellationToken cancellationToken)
    {
        try
        {
            // A null output (timeout or command failure) becomes an empty string, which
            // ParseArpOutput turns into an empty set.
            var stdout = await TryResolveArpOutputAsync(ipAddress, networkInterface, arpClientSettings, cancellationToken) ?? string.Empty;
            return ParseArpOutput(stdout);
        }
        catch (Exception e) when (e is not OperationCanceledException)
        {
            _logger.LogDebug(e, "[Arp] MAC resolution failed. {ErrorMessage}", e.GetBaseException().Message);
        }

        return [];
    }

    /// <summary>
    /// Parses arp output line by line while tracking the most recent interface header, so each
    /// entry line is attributed to the NIC named above it until the next header.
    /// </summary>
    internal HashSet<ArpLookupResponse> ParseArpOutput(string stdout)
    {
        LocalNetworkInterface? networkInterface = null;

        var arpLookupResponses = new HashSet<ArpLookupResponse>();

        // Splitting on each newline character leaves empty strings between CR and LF pairs; the
        // IsNullOrEmpty check skips them.
        var lines = stdout.Split(NetworkDefaults.NewLineChars);
        foreach (var line in lines)
        {
            if (string.IsNullOrEmpty(line))
            {
                continue;
            }
            try
            {
                // A header line carries the local IPv4 address of the interface whose entries
                // follow; a header without a parsable IP keeps the previous NIC.
                if (line.IndexOf("Interface", StringComparison.OrdinalIgnoreCase) > -1)
                {
                    var ipMatcher = ArpReplyParser.GetIpv4AddressRegex().Match(line);
                    if (ipMatcher.Success && IPAddress.TryParse(ipMatcher.Value, out var localIpAddress))
                    {
                        // The result may be null if no cached NIC owns that address; following
                        // entries then get IPAddress.None as local address and false for
                        // same-subnet.
                        networkInterface = _networkInterfaceCache.GetNicForLocalIpAddress(localIpAddress);
                    }
                    continue;
                }
                // An entry line must hold both a MAC and an IPv4 match; the first IPv4 match on
                // the line is taken as the neighbour's address.
                var macMatcher = ArpReplyParser.GetMacAddressRegex().Match(line);
                if (!macMatcher.Success)
                {
                    _logger.LogTrace("[Arp] AddressPhysicalMatcher not matched in '{L}'", line);
                    continue;
                }
                var ipInformationMatcher = ArpReplyParser.GetIpv4AddressRegex().Match(line);
                if (!ipInformationMatcher.Success)
                {
                    _logger.LogTrace("[Arp] IpInformationMatcher not matched in '{L}'", line);
                    continue;
                }
                var macAddress = macMatcher.Value;
                var ipAddress = ipInformationMatcher.Value;

                if (PhysicalAddress.TryParse(macAddress, out var physicalAddress) && IPAddress.TryParse(ipAddress, out var targetIpAddress))
                {
                    _ = arpLookupResponses.Add(new ArpLookupResponse(targetIpAddress, networkInterface?.IpAddress ?? IPAddress.None, physicalAddress, networkInterface != null && targetIpAddress.IsIpAddressInSameSubnet(networkInterface.IpAddress, networkInterface.IpSubnetMask)));
                }
                else
                {
                    _logger.LogTrace("[Arp] ip:{IPAddr} or addr:{MacAddr} did not match pattern in line '{L}'", line);
                }
            }
            catch (Exception e)
            {
                // Per-line errors are logged and parsing continues with the next line, so one bad
                // line does not drop the other results.
                _logger.LogDebug(e, "[Arp] parseOutput error. {ErrorMessage} ReceivedLine: {L}", e.GetBaseException().Message, line);
            }
        }

        return arpLookupResponses;
    }

    /// <summary>
    /// Returns the raw stdout of the arp command, or null when the command throws or times out for
    /// a reason other than cancellation.
    /// </summary>
    private async Task<string?> TryResolveArpOutputAsync(IPAddress? ipAddress,
                                                         LocalNetworkInterface? networkInterface,
                                                         ArpClientSettings arpClientSettings,
                                                         CancellationToken cancellationToken)
    {
        _logger.LogDebug("[Arp] Resolving MAC from ARP command, IP address [{IpAddress}]", ipAddress);

        string? stdout = null;
        // A target IP limits the query to that address and " -N" with the NIC's IP limits it to
        // that interface; with neither, every entry is requested.
        var sb = new StringBuilder("arp -a");

        if (ipAddress is not null)
        {
            _ = sb.Append(ipAddress);
        }

        if (networkInterface?.IpAddress is not null)
        {
            _ = sb.Append($" -N {networkInterface.IpAddress}");
        }

        try
        {
            // The settings timeout is cast to int milliseconds; caller cancellation propagates as
            // OperationCanceledException past the catch below.
            stdout = await TimeoutHelper.ExecuteAsyncWithTimeout(async token => await _commandExecutor.ExecuteCommandAsync("arp", sb.ToString(), token),
                                                                 (int)arpClientSettings.CommandLineTimeoutInMilliseconds, cancellationToken);
        }
        catch (Exception e) when (e is not OperationCanceledException)
        {
            _logger.LogDebug(e, "[Arp] MAC resolution failed. {ErrorMessage}", e.GetBaseException().Message);
        }

        return stdout;
    }

    /// <summary>
    /// Reads the native table in two calls: a sizing call with a null buffer, then a fill into a
    /// buffer of the reported size. Failures become a failed Result rather than exceptions.
    /// </summary>
    [SupportedOSPlatform("windows")]
    private Result<HashSet<ArpLookupResponse>> TryGetMacEntries(IPAddress ipAddress, uint? interfaceIndex, CancellationToken cancellationToken)
    {
        if (ipAddress is null && interfaceIndex is null)
        {
            _logger.LogDebug("[Arp] Resolving MAC from win32 API, no IP or Int");
        }
        else
        {
            _logger.LogDebug("[Arp] Resolving MAC from win32 API, IP address [{IpAddress}], interface index [{InterfaceIndex}]", ipAddress, interfaceIndex);
        }

        var arpLookupResponses = new HashSet<ArpLookupResponse>();
        var size = 0; // estimated size
        // With a null buffer the call writes the required byte count into size.
        var ret = GetIpNetTable(IntPtr.Zero, ref size, false);

        // Only 122 lets the read continue; any other return from the sizing call, including 0,
        // becomes a failed Result.
        if (ret != 122)
        {
            return Result.Fail("ArpClient.TryGetMacEntries Failed (Arp Table is probably empty)");
        }

        IntPtr ipNetTableBuffer = IntPtr.Zero;

        try
        {
            // The finally block frees this buffer on every exit, including cancellation thrown
            // from the loop.
            ipNetTableBuffer = Marshal.AllocCoTaskMem(size);
            ret = GetIpNetTable(ipNetTableBuffer, ref size, false);

            if (ret != 0)
            {
                throw new Win32Exception(ret);
            }

            // The buffer starts with a 32-bit row count, followed immediately by the rows.
            var numAdapters = Marshal.ReadInt32(ipNetTableBuffer);

            // Rows begin 4 bytes after the buffer start; row i then lies at that base plus i times
            // 24.
            var adaptersPtr = new IntPtr(ipNetTableBuffer.ToInt64() + s_sizeHeader).ToInt64();

            for (int i = 0; i < numAdapters; ++i)
            {
                // Checked once per row so long tables can be cancelled mid-scan.
                cancellationToken.ThrowIfCancellationRequested();

                var tableEntryStructPtr = new IntPtr(adaptersPtr + (i * s_sizeMibIpNetRow));

                // Dont want to marshal the whole table.
                if (!GetMacEntryFromTableEntry(tableEntryStructPtr, arpLookupResponses, interfaceIndex, ipAddress))
                {
                    break;
                }
            }
        }
        catch (Exception e) when (e is not OperationCanceledException)
        {
            // Win32 errors from the fill call and marshalling errors are reduced to their message
            // in the Result.
            return Result.Fail(e.GetBaseException().Message);
        }
        finally
        {
            _ = FreeMibTable(ipNetTableBuffer);
        }

        return Result.Ok(arpLookupResponses);
    }

    /// <summary>
    /// Adds the row at the pointer to the set when it passes every filter. It skips unreadable or
    /// invalid rows, other interfaces, the two default MACs, other target IPs, the default IP,
    /// 224.0.0.x addresses and rows whose index has no cached IPv4 NIC.
    /// </summary>
    [SupportedOSPlatform("windows")]
    private bool GetMacEntryFromTableEntry(nint tableEntryStructPtr, HashSet<ArpLookupResponse> arpLookupResponses, uint? interfaceIndex, IPAddress? ipAddress)
    {
        var entry = TryReadTable(tableEntryStructPtr);

        if (entry is null || entry.Value.type == ArpEntryType.Invalid)
        {
            return true;
        }

        if (interfaceIndex.HasValue && entry.Value.index != interfaceIndex.Value)
        {
            return true;
        }

        var physicalAddress = new PhysicalAddress(entry.Value.physicalAddress);

        if (physicalAddress.Equals(NetworkDefaults.SenderMacAddress) || physicalAddress.Equals(NetworkDefaults.SourceMacAddress))
        {
            return true;
        }

        // GetBytes returns the uint in machine byte order, which on little-endian Windows restores
        // the bytes as stored in the row.
        var targetIpAddress = new IPAddress(BitConverter.GetBytes(entry.Value.ipAddress));

        if (ipAddress is not null && !targetIpAddress.Equals(ipAddress))
        {
            return true;
        }

        if (NetworkDefaults.DefaultIpAddress.Equals(targetIpAddress) || IsMulticastAddress(targetIpAddress))
        {
            return true;
        }

        // Rows are attributed to the IPv4 NIC with the row's index; without one, the row is
        // dropped because no local address could be reported.
        if (!_networkInterfaceCache.TryGetNicForIndex((int)entry.Value.index, out var resolvedNetworkInterface, AddressFamily.InterNetwork))
        {
            return true;
        }

        arpLookupResponses.Add(new ArpLookupResponse(targetIpAddress,
                                                     resolvedNetworkInterface.IpAddress,
                                                     physicalAddress,
                                                     targetIpAddress.IsIpAddressInSameSubnet(resolvedNetworkInterface.IpAddress, resolvedNetworkInterface.IpSubnetMask)));

        return true;
    }

    private static bool IsMulticastAddress(IPAddress targetIpAddress)
    {
        Span<byte> buffer = stackalloc byte[4];
        _ = targetIpAddress.TryWriteBytes(buffer, out _);

        // TryWriteBytes succeeds here because only IPv4 addresses reach this point and they need
        // exactly 4 bytes.
        return buffer[0] == 224 && buffer[1] == 0 && buffer[2] == 0;
    }

    /// <summary>
    /// Reads one row field by field at fixed offsets (index 0, length 4, MAC 8, IP 16, type 20)
    /// instead of marshalling the whole struct. Read errors yield null, which the caller treats as
    /// a skippable row.
    /// </summary>
    [SupportedOSPlatform("windows")]
    private IpNetRow? TryReadTable(IntPtr tableEntryStructPtr)
    {
        try
        {
            var ipNetRow = new IpNetRow()
            {
                index = (uint)Marshal.ReadInt32(tableEntryStructPtr),
                physicalAddressLength = (uint)Marshal.ReadInt32(tableEntryStructPtr, s_sizeHeader)
            };

            var addrLength = ipNetRow.physicalAddressLength;

            // The MAC array is always 6 bytes; a length of 4 fills the first four bytes and leaves
            // the rest zero, while a length of 0 or more than 6 copies nothing.
            if (addrLength > 0 && addrLength <= 6)
            {
                ipNetRow.physicalAddress = new byte[6];
                Marshal.Copy(IntPtr.Add(tableEntryStructPtr, s_sizeHeader * 2), ipNetRow.physicalAddress, 0, (int)addrLength);
            }
            else
            {
                ipNetRow.physicalAddress = new byte[6];
            }

            // The IP sits 8 bytes after the MAC's start, so the native MAC field spans 8 bytes
            // even though at most 6 are copied.
            ipNetRow.ipAddress = (uint)Marshal.ReadInt32(tableEntryStructPtr, (s_sizeHeader * 2) + 8);
            ipNetRow.type = (ArpEntryType)Marshal.ReadInt32(tableEntryStructPtr, (s_sizeHeader * 3) + 8);

            return ipNetRow;
        }
        catch (Exception e) when (e is not OperationCanceledException)
        {
            _logger.LogDebug(e, "[Arp] MAC resolution failed reading table entry {TableEntryStructPtr}", tableEntryStructPtr);

            return null;
        }
    }

    /// <summary>
    ///     Retrieves the IP-MAC table.
    ///     <remarks>
    ///         After calling, and using the memory, you must free the memory with <see cref="FreeMibTable"/>.
    ///     </remarks>
    /// </summary>
    /// <param name="pIpNetTable">The buffer that receives ...</param>
    /// <param name="size">The estimated size</param>
    /// <param name="order">Whether the table is sorted.</param>
    /// <returns>Error code</returns>
    [LibraryImport("IpHlpApi.dll")]
    private static partial int GetIpNetTable(IntPtr pIpNetTable, ref int size, [MarshalAs(UnmanagedType.Bool)] bool order);

    /// <summary>
    ///     Frees memory allocated by the GetIpNetTable.
    /// </summary>
    /// <param name="pIpNetTable">The memory block being freed.</param>
    /// <returns>Error code</returns>
    [LibraryImport("IpHlpApi.dll", SetLastError = true, StringMarshalling = StringMarshalling.Utf16)]
    private static partial int FreeMibTable(IntPtr pIpNetTable);

    /// <summary>
    /// Managed view of one native row; its marshalled size sets the row stride, while its fields
    /// are filled by manual reads in TryReadTable.
    /// </summary>
    private struct IpNetRow
    {
        [MarshalAs(UnmanagedType.U4)]
        public uint index;
        [MarshalAs(UnmanagedType.U4)]
        public uint physicalAddressLength;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public byte[] physicalAddress;
        [MarshalAs(UnmanagedType.U4)]
        public uint ipAddress;
        [MarshalAs(UnmanagedType.U4)]
        public ArpEntryType type;
    }
}
