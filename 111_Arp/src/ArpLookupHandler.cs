/*
 * Resolves a target IP's MAC address by sending a raw ARP request through a packet-capture device
 * and polling for the matching reply. LookupTarget picks a NIC from the cache using the target's
 * filter and gets that NIC's pcap device. GetMacAddressAsync then opens a clone of the device,
 * sends a broadcast ARP request and hands off to ReceiveArpResponseAsync. That method keeps
 * calling GetArpResponse, which drains captured frames until one matches. Failures inside the
 * lookup come back as failed Results with a message, while OperationCanceledException propagates.
 */
using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Threading;
using System.Threading.Tasks;
using Miletra.FluentResults;
using Miletra.IpTools;
using Miletra.Logging.LogSections;
using Miletra.MacTools;
using Miletra.NetworkInterfaceCache;
using Miletra.Packet.Crafting;
using Miletra.Protocols.Arp;
using Miletra.Protocols.Arp.Model;
using Microsoft.Extensions.Logging;
using SharpPcap;
using SharpPcap.LibPcap;

internal sealed class ArpLookupHandler : IArpTargetLookup
{
    private readonly INetworkInterfaceCache _networkInterfaceCache;
    private readonly ILogger<Arp> _logger;

    public ArpLookupHandler(INetworkInterfaceCache networkInterfaceCache, ILogger<Arp> logger)
    {
        _networkInterfaceCache = networkInterfaceCache;
        _logger = logger;
    }

    public async Task<Result<ArpLookupResponse>> LookupTarget(ArpLookupTarget lookupTarget,
        CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();

        _logger.LogDebug(
            "[ARP] Performing internal scan for {LookupTarget}",
            lookupTarget);

        // Targets that name a network namespace are refused before any NIC or device is touched.
        if (lookupTarget.NetworkNamespace is not null)
        {
            return Result.Fail(
                $"[ARP] Unable to perform internal ARP lookup for {lookupTarget}. " +
                "Network namespaces are not supported on the internal strategy.");
        }

        try
        {
            if (!_networkInterfaceCache.TryGetNic(lookupTarget.ToCacheFilter(), out var nic))
            {
                return Result.Fail(
                    $"[ARP] Unable to perform internal ARP lookup for {lookupTarget}. " +
                    "Unable to find network interface to perform ARP lookup on.");
            }

            if (!_networkInterfaceCache.TryGetDeviceForNic(nic, out var pcapDevice))
            {
                return Result.Fail(
                    "[ARP] Unable to perform internal ARP lookup. " +
                    $"Unable to open {nic.Name} ({nic.SystemInterfaceId}) for {lookupTarget}.");
            }

            var macAddress = await GetMacAddressAsync(
                pcapDevice,
                nic.IpAddress,
                lookupTarget.IpAddress,
                cancellationToken);

            // Null means polling ended on NoRemainingPackets or Error without a matching reply.
            if (macAddress is null)
            {
                return Result.Fail($"[ARP] Unable to perform internal ARP lookup for {lookupTarget}. " +
                                   $"No ARP response received from {lookupTarget}.");
            }

            // The NIC's address is reported as the source, and the same-subnet flag compares the
            // target with that NIC's address and mask; the device name stays null because an ARP
            // reply carries none.
            return Result.Ok(new ArpLookupResponse(
                lookupTarget.IpAddress,
                nic.IpAddress,
                macAddress,
                lookupTarget.IpAddress.IsIpAddressInSameSubnet(
                    nic.IpAddress,
                    nic.IpSubnetMask),
                DeviceName: null));
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            return Result.Fail($"[ARP] Unable to perform internal ARP lookup for {lookupTarget}: " +
                               ex.GetBaseException().Message);
        }
    }

    private async Task<PhysicalAddress?> GetMacAddressAsync(
        LibPcapLiveDevice device,
        IPAddress sourceIpAddress,
        IPAddress targetIpAddress,
        CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();

        // Opening, filtering and closing act on this clone, not on the instance the cache
        // returned, and the using disposes it when the method ends.
        using var capturingDevice = device.Clone();

        try
        {
            // Opens in promiscuous mode with a 1000 ms read timeout.
            capturingDevice.Open(DeviceModes.Promiscuous, 1000);
            // The capture filter keeps only ARP frames addressed to this interface's own MAC, so
            // the reader below sees few unrelated frames.
            capturingDevice.Filter = $"arp and ether dst {capturingDevice.MacAddress}";

            _logger.LogDebug(
                "[ARP] Sending ARP request for {TargetIpAddress} -> {SourceIpAddress} on {MacAddress}",
                targetIpAddress,
                sourceIpAddress,
                capturingDevice.MacAddress);

            var srcMac = MacAddress.FromPhysicalAddress(capturingDevice.MacAddress);

            // The frame leaves from the NIC's MAC to the all-ones destination in NetworkDefaults,
            // so every host on the segment receives it; the request carries the target IP and this
            // NIC's MAC and IP address.
            var arpRequest = new EthernetPacket(srcMac, MacAddress.FromPhysicalAddress(NetworkDefaults.SourceMacAddress), EthernetType.Arp)
            {
                PayloadPacket = new ArpPacket(
                    ArpOperation.Request,
                    MacAddress.FromPhysicalAddress(NetworkDefaults.SenderMacAddress),
                    (NetAddress)targetIpAddress,
                    srcMac,
                    (NetAddress)sourceIpAddress)
            };

            capturingDevice.SendPacket(arpRequest.Bytes);

            var response = await ReceiveArpResponseAsync(capturingDevice, sourceIpAddress, targetIpAddress, cancellationToken);

            // The replying host's MAC is its ARP sender hardware address.
            return response?.SenderHardwareAddress.ToPhysicalAddress();
        }
        finally
        {
            // Open can throw before the device is open, so Close is only called on a device that
            // actually opened.
            if (capturingDevice.Opened)
            {
                capturingDevice.Close();
            }
        }
    }

    private async Task<ArpPacket?> ReceiveArpResponseAsync(
        ILibPcapLiveDevice device,
        IPAddress sourceIpAddress,
        IPAddress targetIpAddress,
        CancellationToken cancellationToken)
    {
        // Non-blocking mode makes GetNextPacket return at once when nothing is queued, so waiting
        // happens in the Task.Delay calls below, which cancellation can interrupt.
        device.NonBlockingMode = true;
        // A short pause gives the reply a chance to arrive before the first read.
        await Task.Delay(10, cancellationToken).ConfigureAwait(false);

        // Polling ends only on a matching packet, a NoRemainingPackets or Error status, or
        // cancellation.
        while (true)
        {
            cancellationToken.ThrowIfCancellationRequested();

            var status = GetArpResponse(device, sourceIpAddress, targetIpAddress, out var arpPacket);

            switch (status)
            {
                case GetPacketStatus.PacketRead:
                    return arpPacket;
                case GetPacketStatus.NoRemainingPackets:
                case GetPacketStatus.Error:
                    return null;
                // ReadTimeout means the queue was drained without a match, so the loop waits 100
                // ms and reads again.
                case GetPacketStatus.ReadTimeout:
                    await Task.Delay(100, cancellationToken).ConfigureAwait(false);
                    break;
                default:
                    break;
            }
        }
    }

    private GetPacketStatus GetArpResponse(
        ILibPcapLiveDevice device,
        IPAddress sourceIpAddress,
        IPAddress targetIpAddress,
        out ArpPacket? arpPacket)
    {
        PacketCapture packetCapture = default;
        arpPacket = null;
        ArpPacket? matchedPacket = null;

        // Each call to GetArpResponse consumes every queued frame up to the first match; frames
        // that do not match are discarded.
        var status = device.GetNextPacket(out packetCapture);

        while (status == GetPacketStatus.PacketRead)
        {
            var rawCapture = packetCapture.GetPacket();

            // The frame is parsed with the link-layer type reported by the capture, so the
            // Ethernet and ARP layers come out as typed packets.
            var packet = Packet.ParsePacket((LinkLayers)rawCapture.LinkLayerType, rawCapture.Data);

            if (packet is EthernetPacket ethernetPacket &&
                packet.PayloadPacket is ArpPacket responsePacket)
            {
                _logger.LogDebug(
                    "[ARP] Received Ethernet frame {TargetIpAddress} -> {SourceIpAddress} ({SizeOfFrame} bytes) " +
                    "{EthernetSourceMac} -> {EthernetTargetMac} on interface {DeviceMacAddress}. " +
                    "ARP {ArpTargetMac} -> {ArpSenderMac} on interface {MacAddress}. " +
                    "ARP Operation: {Operation}. " +
                    "ARP Source IP: {SenderProtocolAddress}. " +
                    "ARP Target IP: {TargetProtocolAddress}",
                    targetIpAddress,
                    sourceIpAddress,
                    rawCapture.Data.Length,
                    ethernetPacket.SourceHardwareAddress,
                    ethernetPacket.DestinationHardwareAddress,
                    device.MacAddress,
                    responsePacket.TargetHardwareAddress,
                    responsePacket.SenderHardwareAddress,
                    device.MacAddress,
                    responsePacket.Operation,
                    responsePacket.SenderProtocolAddress,
                    responsePacket.TargetProtocolAddress
                );

                // A frame counts only if it is an ARP response addressed to this interface's MAC
                // whose sender IP is the IP being looked up, so replies for other lookups are
                // ignored.
                if (responsePacket.Operation == ArpOperation.Response &&
                    responsePacket.TargetHardwareAddress == MacAddress.FromPhysicalAddress(device.MacAddress) &&
                    responsePacket.SenderProtocolAddress == (NetAddress)targetIpAddress)
                {
                    matchedPacket = responsePacket;
                    // Leaving the loop with break keeps the status at PacketRead, which is how the
                    // code after the loop tells a match from an exhausted queue.
                    break;
                }
            }

            status = device.GetNextPacket(out packetCapture);
        }

        // Reaching here without a match returns the status that stopped the loop, for example
        // ReadTimeout, which the caller answers by waiting and retrying.
        if (status != GetPacketStatus.PacketRead)
        {
            return status;
        }

        _logger.LogDebug(
            "[ARP] ARP response matching request {TargetIpAddress} received",
            targetIpAddress);

        arpPacket = matchedPacket;

        return status;
    }
}
