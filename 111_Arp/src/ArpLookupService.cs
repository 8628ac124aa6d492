/*
 * Resolves an IPv4 address to a MAC address on Linux by sending a raw ARP request and waiting for
 * the matching reply. LookupTarget picks the local interface from the interface cache and opens a
 * packet socket bound to it, and to the target's network namespace when one is set, with a BPF
 * filter for the target. It sends a broadcast request built by ArpFrame, then ReceivePackageAsync
 * reads frames until one parses as a reply from the target. Failures come back as failed Results
 * rather than exceptions, except cancellation before or during sending.
 */
using System.Buffers;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.Versioning;
using Miletra.FluentResults;
using Miletra.IpTools;
using Miletra.Networking;
using Miletra.Networking.Abstractions;
using Miletra.Networking.RawSocket;
using Miletra.NetworkInterfaceCache;
using Miletra.Protocols.Arp;
using Miletra.Protocols.Arp.Model;
using Microsoft.Extensions.Logging;

[SupportedOSPlatform("linux")]
internal sealed class ArpLookupService(INetworkInterfaceCache networkInterfaceCache, ISocketFactory socketFactory, ILogger<Miletra.Logging.LogSections.Arp> log) : IArpTargetLookup
{
    public async Task<Result<ArpLookupResponse>> LookupTarget(ArpLookupTarget target, CancellationToken cancellationToken)
    {
        log.LogDebug("Requesting ARP lookup for {Target}", target);

        cancellationToken.ThrowIfCancellationRequested();

        // Only IPv4 targets pass; an IPv6 target fails here before any interface or socket is
        // touched.
        if (target.IpAddress.AddressFamily != AddressFamily.InterNetwork)
            return Result.Fail<ArpLookupResponse>($"Unsupported address family {target.IpAddress}, only IPv4 is supported via ARP sockets");

        try
        {
            if (!networkInterfaceCache.TryGetNic(target.ToCacheFilter(), out var nic))
            {
                log.LogDebug("Unable to find NIC for ARP lookup on target {TargetIpAddress}", target);
                return Result.Fail<ArpLookupResponse>($"Unable to find NIC for ARP lookup on target {target}");
            }
            
            // The socket is created outside the inner try, so a failure while building it skips
            // the finally and is reported by the outer catch.
            var socket = CreateSocket(target, nic.Index);

            try
            {
                var bytes = ArpFrame.BuildArpRequestFrame(nic.MacAddress, nic.IpAddress, target.IpAddress);
                await socket.SendAsync(bytes, SocketFlags.None, cancellationToken);
                // Returns null when the token is cancelled while waiting, which becomes a failed
                // Result below instead of an exception.
                var macAddress = await ReceivePackageAsync(target.IpAddress, socket, cancellationToken);
                var isInSameSubnet = target.IpAddress.IsIpAddressInSameSubnet(nic.IpAddress, nic.IpSubnetMask);
                return macAddress is not null ? Result.Ok(new ArpLookupResponse(target.IpAddress, nic.IpAddress, macAddress, isInSameSubnet, null)) : Result.Fail($"Failed to get MAC address from target {target}");
            }
            finally
            {
                socket?.Dispose();
            }
        }
        catch (Exception e) when (e is not OperationCanceledException)
        {
            // Cancellation is excluded by the filter so it reaches the caller; any other error,
            // including socket creation failure, becomes a failed Result carrying the innermost
            // exception's message.
            return Result.Fail($"An error occurred while trying to retrieve MAC address from target {target.IpAddress}. {e.GetBaseException().Message}");
        }
    }
    
    private ISocket CreateSocket(ArpLookupTarget target, int interfaceIndex)
    {
        var socketBuilder = new RawSocketBuilder(AddressFamily.Packet, EthernetProtocolType.Arp);
        socketBuilder.WithNetworkInterface(interfaceIndex);

        if (target.NetworkNamespace is not null)
            socketBuilder.WithNetworkNamespace(target.NetworkNamespace);

        // The BPF program is built from the target address and attached to the socket, so frame
        // selection starts in the kernel; TryParseArpReply still validates each frame.
        var instructions = ArpBpfFilterBuilder.CreateIpv4FilterProgram(target.IpAddress);
        socketBuilder.WithBerkeleyPacketFilter(instructions);
        
        return socketFactory.CreateSocket(socketBuilder);
    }
    
    private async Task<PhysicalAddress?> ReceivePackageAsync(IPAddress targetIp, ISocket socket, CancellationToken cancellationToken)
    {
        log.LogDebug("Started receiving ARP response");

        // Rented arrays can be longer than requested, so reads are limited to the first 1024
        // bytes; the buffer goes back to the pool in the finally on every path.
        var buffer = ArrayPool<byte>.Shared.Rent(1024); // Buffer large enough for response
        try
        {
            // The loop ends only on a matching reply or on cancellation, so the caller's token is
            // what bounds the wait for an unanswered request.
            while (!cancellationToken.IsCancellationRequested)
            {
                var bytesReceived = await socket.ReceiveAsync(buffer.AsMemory(0, 1024), SocketFlags.None, cancellationToken);
                log.LogDebug("Received {BytesReceived} bytes from socket", bytesReceived);
    
                // Only the received bytes are parsed; frames shorter than 42 bytes, non-ARP
                // frames, requests and replies from other senders are rejected and the loop reads
                // again.
                if (ArpFrame.TryParseArpReply(buffer.AsSpan(..bytesReceived), targetIp, out var hex))
                {
                    log.LogDebug("Found MAC address from socket ARP response");
                    return hex;
                }
                log.LogDebug("Did not find MAC address from socket ARP response");

                // Debug message to print when we are receiving something but not MAC address
                var debugOutput = BitConverter.ToString(buffer, 0, bytesReceived).Replace('-', ' ');
                log.LogDebug("Received: {DebugOutput}", debugOutput);
            }
        }
        catch (OperationCanceledException)
        {
            log.LogDebug("Cancellation requested while receiving ARP response");
        }
        finally
        {
            ArrayPool<byte>.Shared.Return(buffer);
        }
        
        return null;
    }
}
