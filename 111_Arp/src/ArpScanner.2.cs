using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Net;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Miletra.CommandExecutor;
using Miletra.FluentResults;
using Miletra.IpTools;
using Miletra.MacTools;
using Miletra.NetworkInterfaceCache;
using Miletra.NetworkInterfaces.Model;
using Miletra.Protocols.Arp;
using Miletra.Protocols.Arp.Model;
using Miletra.Timeout;
using Microsoft.Extensions.Logging;

/// <summary>
/// Can identify IP and MAC pairs in your local subnet using the ARP table API and the arp command.
/// </summary>
[ExcludeFromCodeCoverage]
[SupportedOSPlatform("windows")]
internal sealed partial class ArpScanner(
    INetworkInterfaceCache networkInterfaceCache,
    ICommandExecutor commandExecutor,
    ILogger<ArpScanner> logger) : ArpScannerBase
{
    private INetworkInterfaceCache networkInterfaceCache = networkInterfaceCache;
    private ICommandExecutor commandExecutor = commandExecutor;
    private ILogger<ArpScanner> logger = logger;

    private static readonly int MibTableRowSize = Marshal.SizeOf<int>();
    private static readonly int MibTableRowRecordSize = Marshal.SizeOf<MibIpNetRow>();

    /// <summary>
    /// Gets the IP and MAC pairs from the ARP table, falling back to the arp command when the table can't be read.
    /// </summary>
    /// <param name="settings">The ARP client settings.</param>
    /// <param name="targetIpAddress">Target IP Address to filter upon.</param>
    /// <param name="localIpAddress">Local IP Address of the interface to look on.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>A set containing the ARP lookup responses.</returns>
    public async Task<HashSet<ArpLookupResponse>> ScanAsync(
        ArpClientSettings settings,
        IPAddress? targetIpAddress = null,
        IPAddress? localIpAddress = null,
        CancellationToken cancellationToken = default)
    {
        var localNic = localIpAddress == null ? null : this.networkInterfaceCache.GetNicForLocalIpAddress(localIpAddress);

        try
        {
            var result = this.GetArpTableViaGetIpNetTableApi((uint?)localNic?.Index, targetIpAddress, cancellationToken);
            // A successful read returns even when the set is empty. The arp command is used only
            // after a failure or an exception.
            if (result.IsSuccess && result.Value != null)
            {
                return result.Value;
            }

            if (result.IsFailed)
            {
                this.logger.LogDebug("Failed to get ARP table via GetIpNetTable API. {ErrorMessage}", result.GetFirstErrorMessage());
            }
        }
#pragma warning disable CA1031
        catch (Exception e) when (e is not OperationCanceledException)
        {
            this.logger.LogDebug(e, "Failed to get ARP table via GetIpNetTable API. {ErrorMessage}", e.GetBaseException().Message);
        }
#pragma warning restore CA1031

        // If cancellation was requested during the table read, stop here rather than start a
        // process.
        cancellationToken.ThrowIfCancellationRequested();

        return await this.GetMacViaArpAndGArp(settings, targetIpAddress, localIpAddress, cancellationToken);
    }

    /// <summary>
    /// Runs the arp command and parses its output to the IP and MAC pairs.
    /// </summary>
    /// <param name="settings">The ARP client settings.</param>
    /// <param name="targetIpAddress">Target IP Address</param>
    /// <param name="localIpAddress">Local IP Address of the interface</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>A set containing the ARP lookup responses.</returns>
    private async Task<HashSet<ArpLookupResponse>> GetMacViaArpAndGArp(
        ArpClientSettings settings,
        IPAddress? targetIpAddress,
        IPAddress? localIpAddress,
        CancellationToken cancellationToken)
    {
        try
        {
            var getMacTableString = await this.GetMacTableString(settings, targetIpAddress, localIpAddress, cancellationToken);

            // A null output from a failed or timed-out command is parsed as empty text, which
            // yields an empty set.
            return this.ParseArpOutput(getMacTableString ?? string.Empty);
        }
        catch (Exception e) when (e is not OperationCanceledException)
        {
            this.logger.LogDebug(e, "Failed to get MAC table. {ErrorMessage}", e.GetBaseException().Message);
        }

        // Arp failed so return No Matches.
        return [];
    }

    /// <summary>
    /// Retrieves the ARP table using the GetIpNetTable API and parses it to a set containing ARP lookup responses.
    /// </summary>
    /// <param name="nicIndex">The NIC index by which we can filter the results.</param>
    /// <param name="targetIpAddress">The IP address of the target that can be filtered upon.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>A set containing the ARP lookup responses.</returns>
    private Result<HashSet<ArpLookupResponse>> GetArpTableViaGetIpNetTableApi(
        uint? nicIndex,
        IPAddress? targetIpAddress,
        CancellationToken cancellationToken)
    {
        logger.LogDebug("Getting ARP table via GetIpNetTable API. {nicIndex}-{targetIpAddress}", nicIndex, targetIpAddress);

        var hashSet = new HashSet<ArpLookupResponse>();
        var requiredLength = 0;

        // The first call passes no buffer so the API reports the size it needs in requiredLength.
        // Any result other than "insufficient buffer" is treated as a failure, and ScanAsync then
        // falls back to the arp command.
        var result = GetIpNetTable(IntPtr.Zero, ref requiredLength, false);

        if (result != (int)ErrorCodes.InsufficientBuffer)
        {
            return Result.Fail("Failed to get ARP table, insufficient buffer.");
        }

        var ptrTable = IntPtr.Zero;
        try
        {
            ptrTable = Marshal.AllocCoTaskMem(requiredLength);
            result = GetIpNetTable(ptrTable, ref requiredLength, false);
            if (result != 0)
            {
                throw new Win32Exception(result);
            }

            // The table begins with a 32-bit count of rows. The loop trusts this count and reads
            // exactly that many rows from the buffer.
            var numEntries = Marshal.ReadInt32(ptrTable);
            // Rows start right after the leading 4-byte entry count, and each row sits
            // MibTableRowRecordSize bytes after the previous one. This stride has to equal the
            // native row size or every row after the first is read from the wrong place.
            var rowPtr = new IntPtr(ptrTable.ToInt64() + MibTableRowSize).ToInt64();

            // Iterate rows
            for (var i = 0; i < numEntries; i++)
            {
                cancellationToken.ThrowIfCancellationRequested();

                var curRowPtr = new IntPtr(rowPtr + (i * MibTableRowRecordSize));

                if (!this.ProcessRow(curRowPtr, hashSet, nicIndex, targetIpAddress))
                {
                    break;
                }
            }
        }
#pragma warning disable CA1031
        catch (Exception e) when (e is not OperationCanceledException)
        {
            return Result.Fail(e.GetBaseException().Message);
        }
        finally
        {
            FreeMibTable(ptrTable);
        }
#pragma warning restore CA1031

        return Result.Ok(hashSet);
    }

    /// <summary>
    /// Processes a row from the ARP table and adds the ARP lookup response to the set if it is valid.
    /// </summary>
    /// <param name="curRowPtr">The pointer to the current row.</param>
    /// <param name="hashSet">The set to store the ARP lookup responses.</param>
    /// <param name="nicIndex">The NIC index by which we can filter the results.</param>
    /// <param name="targetIpAddress">The IP address of the target that can be filtered upon.</param>
    /// <returns>True to continue with the next row.</returns>
    private bool ProcessRow(
        IntPtr curRowPtr,
        HashSet<ArpLookupResponse> hashSet,
        uint? nicIndex,
        IPAddress? targetIpAddress)
    {
        // Rows that can't be read, or whose type is invalid, are skipped without stopping the
        // scan.
        if (this.ReadIpNetRow(curRowPtr) is not { } row || row.Type == MibIpNetType.Invalid)
        {
            return true;
        }

        // Skip if we need to filter on NicIndex
        if (nicIndex.HasValue && row.Index != nicIndex.Value)
        {
            return true;
        }

        var mThisAddrlocal = new PhysicalAddress(row.PhysAddr);
        if (mThisAddrlocal.Equals(PhysicalAddress.None)
            || mThisAddrlocal.Equals(PhysicalAddress.Parse(Constants.BroadcastMacAddress)))
        {
            // Skip invalid mac addresses
            return true;
        }

        // Addr holds the address in network byte order. On a little-endian machine GetBytes gives
        // the bytes back in that same order, so 0x0100A8C0 becomes 192.168.0.1.
        var ipInRow = new IPAddress(BitConverter.GetBytes(row.Addr));
        if (targetIpAddress != null && !ipInRow.Equals(targetIpAddress))
        {
            return true;
        }

        if (IPAddress.Broadcast.Equals(ipInRow) || IsMulticast(ipInRow))
        {
            return true;
        }

        // Find the adapter that the ARP entry was found on and add it to the hash set
        if (this.networkInterfaceCache.TryGetNicForIndex((int)row.Index, out var nic, System.Net.Sockets.AddressFamily.InterNetwork))
        {
            hashSet.Add(new ArpLookupResponse(
                ipInRow,
                nic.IpAddress,
                mThisAddrlocal,
                ipInRow.IsIpAddressInSameSubnet(nic.IpAddress, nic.IpSubnetMask)));
        }

        return true;
    }

    /// <summary>
    /// Checks if an IP address is in the 224.0.0.x multicast block.
    /// </summary>
    /// <param name="ip">The IP address to check.</param>
    /// <returns>True if the IP address is in the 224.0.0.x block, false otherwise.</returns>
    private static bool IsMulticast(IPAddress ip)
    {
        // TryWriteBytes fails for IPv6 because it needs 16 bytes. The span then stays all zero and
        // the method returns false.
        Span<byte> bytes = stackalloc byte[4];

        ip.TryWriteBytes(bytes, out _);

        // Only the 224.0.0.x block is rejected. Other multicast ranges pass this check.
        return bytes[0] == 224 && bytes[1] == 0 && bytes[2] == 0;
    }

    /// <summary>
    /// Reads an IP net row from the specified pointer location of the ARP. Table and returns it as a nullable struct.
    /// </summary>
    /// <param name="ptr">The pointer to the IP net row.</param>
    /// <returns>The IP net row as a nullable struct, or null if the read operation fails.</returns>
    private MibIpNetRow? ReadIpNetRow(IntPtr ptr)
    {
        try
        {
            var row = new MibIpNetRow
            {
                Index = (uint)Marshal.ReadInt32(ptr),
                PhysAddrLen = (uint)Marshal.ReadInt32(ptr, MibTableRowSize),
            };

            // A length outside 1..MacAddressByteLength leaves PhysAddr all zero. The row is still
            // returned, so ProcessRow sees the zero address and treats it like any other address.
            if (row.PhysAddrLen > 0
                && row.PhysAddrLen <= Constants.MacAddressByteLength)
            {
                row.PhysAddr = new byte[6];
                Marshal.Copy(
                    IntPtr.Add(ptr, MibTableRowSize * 2),
                    row.PhysAddr,
                    0,
                    (int)row.PhysAddrLen);
            }
            else
            {
                row.PhysAddr = new byte[6];
            }

            // The native row reserves 8 bytes for the physical address, so the IPv4 address starts
            // at 4 + 4 + 8 = 16 and the type at 20. These offsets are fixed by the native layout,
            // not by the managed struct, which holds only 6 address bytes.
            row.Addr = (uint)Marshal.ReadInt32(ptr, (MibTableRowSize * 2) + 8);
            row.Type = (MibIpNetType)Marshal.ReadInt32(ptr, (MibTableRowSize * 3) + 8);
            return row;
        }
#pragma warning disable CA1031
        catch (Exception e) when (e is not OperationCanceledException)
        {
            this.logger.LogDebug(e, "Failed to read row from pointer {Pointer}.", ptr);
            return null;
        }
#pragma warning restore CA1031
    }

    /// <summary>
    /// Retrieves the IP-to-Physical address mapping table.
    /// </summary>
    /// <param name="pIpNetTable">A pointer to the buffer that receives the table.</param>
    /// <param name="pdwSize">A pointer to a variable that specifies the size of the buffer.</param>
    /// <param name="bOrder">A value that specifies whether the returned table should be sorted in ascending order by IP address.</param>
    /// <returns>If the function succeeds, the return value is NO_ERROR.
    /// If the function fails, the return value is an error code.</returns>
    [LibraryImport("IpHlpApi.dll")]
    private static partial int GetIpNetTable(IntPtr pIpNetTable, ref int pdwSize, [MarshalAs(UnmanagedType.Bool)] bool bOrder);

    /// <summary>
    /// Frees the memory allocated for a MIB (Management Information Base) table.
    /// </summary>
    /// <param name="ptr">A pointer to the MIB table to be freed.</param>
    /// <returns>If the function succeeds, the return value is NO_ERROR. If the function fails, the return value is one of the system error codes.</returns>
    [LibraryImport("IpHlpApi.dll", SetLastError = true, StringMarshalling = StringMarshalling.Utf16)]
    private static partial int FreeMibTable(IntPtr ptr);

    private async Task<string?> GetMacTableString(
        ArpClientSettings settings,
        IPAddress? targetIp,
        IPAddress? interfaceIp,
        CancellationToken cancellationToken)
    {
        try
        {
            this.logger.LogDebug("Getting MAC table via ARP. for SourceIp: {SourceIp} - TargetIp: {TargetIp}", targetIp, interfaceIp);

            // Initialize the arp command and args
            var args = new StringBuilder("-a ");

            if (targetIp is not null)
            {
                args.Append(targetIp);
            }

            // Interface to query
            if (interfaceIp is not null)
            {
                args.Append($" -N {interfaceIp}");
            }

            // The timeout covers the whole process run. The caller's token still cancels it on its
            // own.
            return await TimeoutHelper.ExecuteAsyncWithTimeout(
                async cancellationToken => await commandExecutor.ExecuteCommandAsync("arp", args.ToString(), cancellationToken),
                (int)settings.CommandLineTimeoutInMilliseconds,
                cancellationToken);
        }
        catch (Exception e) when (e is not OperationCanceledException)
        {
            this.logger.LogDebug(e, "Failed to execute the arp command. {ErrorMessage}", e.GetBaseException().Message);
        }

        return null;
    }

    /// <summary>
    /// Parses the string dump of an ARP table and returns a set of ARP lookup responses.
    /// </summary>
    /// <param name="arpString">The string dump of the ARP table.</param>
    /// <returns>A set of ARP lookup responses.</returns>
    internal HashSet<ArpLookupResponse> ParseArpOutput(string arpString)
    {
        LocalNetworkInterface? currentNetworkAdapter = null;

        var macToIpPairs = new HashSet<ArpLookupResponse>();

        // Interface header lines set the adapter used by the entry lines that follow them. Entries
        // before any header get IPAddress.None and are reported as outside the subnet.
        foreach (var line in arpString.Split(Environment.NewLine))
        {
            if (string.IsNullOrEmpty(line))
            {
                continue;
            }

            try
            {
                if (line.IndexOf("Interface", StringComparison.OrdinalIgnoreCase) > -1)
                {
                    // This is an interface mention
                    var interfaceIpMatch = MyIpAddressRegex().Match(line);
                    if (interfaceIpMatch.Success && IPAddress.TryParse(interfaceIpMatch.Value, out var interfaceIp))
                    {
                        currentNetworkAdapter = this.networkInterfaceCache.GetNicForLocalIpAddress(interfaceIp);
                    }

                    continue;
                }

                // This is an actual ARP reply.
                var macAddressMatch = MacAddressRegex().Match(line);
                if (!macAddressMatch.Success)
                {
                    this.logger.LogDebug("No match for mac address in line: {Line}", line);
                    continue;
                }

                // On an entry line the IP comes before the MAC, so the first dotted quad is the
                // neighbour's address. IPAddress.TryParse later rejects matches such as 999.1.1.1.
                var ipMatch = MyIpAddressRegex().Match(line);
                if (!ipMatch.Success)
                {
                    this.logger.LogDebug("No match for ip in line: {Line}", line);
                    continue;
                }

                if (PhysicalAddress.TryParse(macAddressMatch.Value, out var mThisAddrlocal)
                    && IPAddress.TryParse(ipMatch.Value, out var ipThislocal))
                {
                    // The set removes duplicate responses, for example when the same entry appears
                    // twice in the output.
                    macToIpPairs.Add(new ArpLookupResponse(
                        ipThislocal,
                        currentNetworkAdapter?.IpAddress ?? IPAddress.None,
                        mThisAddrlocal,
                        currentNetworkAdapter != null && ipThislocal.IsIpAddressInSameSubnet(
                            currentNetworkAdapter.IpAddress,
                            currentNetworkAdapter.IpSubnetMask)));
                }
                else
                {
                    this.logger.LogDebug("Failed to parse line {Line} for Mac or Ip capture.", line);
                }
            }
#pragma warning disable CA1031
            catch (Exception e)
            {
                this.logger.LogDebug(e, "Failed to parse line: {ErrorMessage} - {Line}", e.GetBaseException().Message, line);
            }
#pragma warning restore CA1031
        }

        return macToIpPairs;
    }

    /// <summary>
    /// Accepts six hex pairs joined all by dashes or all by colons, in either case. Mixed
    /// separators do not match.
    /// </summary>
    [System.Text.RegularExpressions.GeneratedRegex(@"((([0-9a-f]{2}-){5})|(([0-9a-f]{2}:){5}))([0-9a-f]{2})", System.Text.RegularExpressions.RegexOptions.IgnoreCase)]
    private static partial System.Text.RegularExpressions.Regex MacAddressRegex();

    [System.Text.RegularExpressions.GeneratedRegex(@"\d+\.\d+\.\d+\.\d+")]
    private static partial System.Text.RegularExpressions.Regex MyIpAddressRegex();

    private struct MibIpNetRow
    {
        [MarshalAs(UnmanagedType.U4)]
        public uint Index;

        [MarshalAs(UnmanagedType.U4)]
        public uint PhysAddrLen;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public byte[] PhysAddr;

        [MarshalAs(UnmanagedType.U4)]
        public uint Addr;

        [MarshalAs(UnmanagedType.U4)]
        public MibIpNetType Type;
    }
}
