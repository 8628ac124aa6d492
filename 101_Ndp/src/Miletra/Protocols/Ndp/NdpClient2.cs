/*
 * Resolves the link-layer address of an IPv6 neighbour by sending a packet through a capture
 * device and reading frames until a Neighbor Advertisement from the target appears. Lookup checks
 * the target, and LookupTargetAsync picks the interface and capture device from the shared cache.
 * ResolveMacAddressAsync opens a private copy of that device, sets a capture filter, sends the
 * packet from the packet builder and hands the device to WaitForReplyAsync. WaitForReplyAsync
 * polls ReadReply, which skips frames until one matches. Non-IPv6 targets, missing interfaces or
 * devices, unmatched reads and failures other than cancellation give null.
 */
using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Miletra.Logging.LogSections;
using Miletra.NetworkInterfaceCache;
using Miletra.NetworkInterfaces.Model;
using Miletra.Protocols.Ndp.Model;
using Miletra.Protocols.Ndp.Networking;
using Microsoft.Extensions.Logging;
using PacketDotNet;
using SharpPcap;
using SharpPcap.LibPcap;
using Miletra.IpTools;

namespace Miletra.Protocols.Ndp;

internal sealed class NdpClient2 : INetworkNdpClient
{
	private IPacketBuilder _packetBuilder;

	private INetworkInterfaceCache _networkInterfaceCache;

	private ILogger<Miletra.Logging.LogSections.Ndp> _logger;

	public NdpClient2(IPacketBuilder packetBuilder, INetworkInterfaceCache networkInterfaceCache, ILogger<Miletra.Logging.LogSections.Ndp> logger)
	{
		_packetBuilder = packetBuilder;
		_networkInterfaceCache = networkInterfaceCache;
		_logger = logger;
	}

	/// <summary>
	/// Cancellation is rethrown rather than logged, because the exception filter lets
	/// OperationCanceledException through.
	/// </summary>
	public async ValueTask<NdpLookupResult> Lookup(NdpLookupTarget target, CancellationToken cancellationToken = default(CancellationToken))
	{
		cancellationToken.ThrowIfCancellationRequested();
		_logger.LogDebug(StringResolver.GetString(-1190611849), target);
		if (target.IpAddress.AddressFamily != AddressFamily.InterNetworkV6)
		{
			_logger.LogDebug(StringResolver.GetString(-1190612083), target.IpAddress);
			return null;
		}
		// This check sits outside the try, so the exception reaches the caller and is not logged
		// and turned into null.
		if (target.NetworkNamespace != null)
		{
			throw new PlatformNotSupportedException($"{StringResolver.GetString(-1190610732)}{target}");
		}
		try
		{
			return await LookupTargetAsync(target, cancellationToken);
		}
		catch (Exception ex) when (ex is not OperationCanceledException)
		{
			_logger.LogDebug(ex, StringResolver.GetString(-1190610923), target, ex.GetBaseException().Message);
		}
		return null;
	}

	private async Task<NdpLookupResult> LookupTargetAsync(NdpLookupTarget target, CancellationToken cancellationToken)
	{
		cancellationToken.ThrowIfCancellationRequested();
		_logger.LogDebug(StringResolver.GetString(-1190610824), target);
		LocalNetworkInterface nic;
		if (!_networkInterfaceCache.TryGetNic(target.ToNetworkInterfaceFilter(), out nic))
		{
			_logger.LogDebug(StringResolver.GetString(-1190611480), target);
			return null;
		}
		LibPcapLiveDevice liveDevice;
		if (!_networkInterfaceCache.TryGetDeviceForNic(nic, out liveDevice))
		{
			_logger.LogWarning(StringResolver.GetString(-1190610520), target);
			return null;
		}
		// An address set on the target takes precedence over the interface's own address as the
		// sender address.
		IPAddress localIp = target.NicIpAddress ?? nic.IpAddress;
		PhysicalAddress macAddress = await ResolveMacAddressAsync(liveDevice, localIp, nic.MacAddress, target.IpAddress, cancellationToken);
		if (macAddress == null)
		{
			return null;
		}
		// The subnet flag is computed from the interface's own address and mask, even when localIp
		// came from the target.
		return new NdpLookupResult(target.IpAddress, localIp, macAddress, target.IpAddress.IsIpAddressInSameSubnet(nic.IpAddress, nic.IpSubnetMask));
	}

	private async Task<PhysicalAddress> ResolveMacAddressAsync(LibPcapLiveDevice liveDevice, IPAddress localIp, PhysicalAddress localMac, IPAddress targetIp, CancellationToken cancellationToken)
	{
		cancellationToken.ThrowIfCancellationRequested();
		using ILibPcapLiveDevice device = liveDevice.Clone();
		try
		{
			// Capture starts and the filter is set before the packet is sent, so a quick reply is
			// not lost.
			device.Open(DeviceModes.None, 1000);
			((IPcapDevice)device).Filter = $"{StringResolver.GetString(-1190611901)}{targetIp}{StringResolver.GetString(-1190611864)}";
			byte[] packet = _packetBuilder.BuildPacket(localMac, localIp, targetIp);
			((IInjectionDevice)device).SendPacket(packet);
			return (await WaitForReplyAsync(device, targetIp, cancellationToken))?.SourceHardwareAddress;
		}
		finally
		{
			// Open can throw, so Close runs only if the device actually opened.
			if (device.Opened)
			{
				((IPcapDevice)device).Close();
			}
		}
	}

	private async Task<EthernetPacket?> WaitForReplyAsync(ILibPcapLiveDevice device, IPAddress targetIp, CancellationToken cancellationToken)
	{
		// In non-blocking mode, GetNextPacket returns at once when no frame is waiting, so the
		// waits below do the pacing.
		device.NonBlockingMode = true;
		await Task.Delay(10, cancellationToken).ConfigureAwait(continueOnCapturedContext: false);
		while (true)
		{
			cancellationToken.ThrowIfCancellationRequested();
			EthernetPacket? reply;
			// A matched reply ends the loop. Error or NoRemainingPackets gives null. ReadTimeout
			// waits 100 ms and polls again, and only cancellation ends this path.
			switch (ReadReply(device, targetIp, out reply))
			{
			case GetPacketStatus.PacketRead:
				return reply;
			case GetPacketStatus.Error:
			case GetPacketStatus.NoRemainingPackets:
				return null;
			case GetPacketStatus.ReadTimeout:
				await Task.Delay(100, cancellationToken).ConfigureAwait(continueOnCapturedContext: false);
				break;
			}
		}
	}

	/// <summary>
	/// Consumes queued frames until one matches or the device reports a status other than
	/// PacketRead. That status is passed back with reply left null.
	/// </summary>
	private GetPacketStatus ReadReply(ILibPcapLiveDevice device, IPAddress targetIp, out EthernetPacket? reply)
	{
		reply = null;
		while (true)
		{
			GetPacketStatus status = device.GetNextPacket(out PacketCapture capture);
			if (status != GetPacketStatus.PacketRead)
			{
				return status;
			}
			RawCapture rawCapture = capture.GetPacket();
			// Frames that fail any test in this chain are dropped and the next frame is read, so
			// unrelated traffic cannot end the wait early.
			if (PacketDotNet.Packet.ParsePacket(rawCapture.LinkLayerType, rawCapture.Data) is EthernetPacket ethernetPacket
				&& ethernetPacket.PayloadPacket is IPv6Packet ipv6Packet
				&& ipv6Packet.SourceAddress.Equals(targetIp)
				&& ipv6Packet.PayloadPacket is IcmpV6Packet icmpV6Packet
				&& icmpV6Packet.Type == IcmpV6Type.NeighborAdvertisement)
			{
				_logger.LogDebug(StringResolver.GetString(-1190610479), targetIp);
				reply = ethernetPacket;
				return status;
			}
		}
	}
}
