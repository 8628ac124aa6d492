using Miletra.Networking.Abstractions;
using SharpPcap;
using SharpPcap.LibPcap;
using System.Net;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;

namespace Miletra.Networking.Pcap;

/// <summary>
/// SharpPcap-based implementation of IEthernetPacketSender.
/// Used to inject and capture Ethernet packets (Layer 2)
/// </summary>
public class PcapDeviceEthernetPacketSender : IEthernetPacketSender, IDisposable
{
    /// <summary>
    /// The SharpPcap ILibPcapLiveDevice (LibPcap, NPcap)
    /// </summary>
    private readonly ILibPcapLiveDevice _device;
    /// <summary>
    /// Device mode (Promiscuous, etc.)
    /// </summary>
    private readonly DeviceModes _deviceMode;
    /// <summary>
    /// BPF filter string to apply (can be empty)
    /// </summary>
    private readonly string? _filter;
    /// <summary>
    /// Timeout for collecting responses
    /// </summary>
    private readonly int _readTimeoutMilliseconds;
    /// <summary>
    /// Object state
    /// </summary>
    private volatile bool _disposed = false;
    /// <summary>
    /// Used to prevent multiple concurrent StartListeningAsync calls
    /// </summary>
    private int _isListening = 0;

    /// <summary>
    /// The source IP address used for captures and packet injection
    /// </summary>
    private readonly IPAddress _sourceIpAddress;
    /// <summary>
    /// The source MAC address used for captures and packet injection
    /// </summary>
    private readonly PhysicalAddress _sourceMacAddress;

    /// <summary>
    /// Init
    /// </summary>
    /// <param name="device">The live device</param>
    /// <param name="sourceIpAddress">The source IP address for packets</param>
    /// <param name="deviceMode">The device mode (Promiscuous=1, etc.)</param>
    /// <param name="filter">Optional BPF filter string</param>
    /// <param name="readTimeoutMilliseconds">Read timeout in milliseconds</param>
    /// <exception cref="ArgumentNullException"></exception>
    /// <exception cref="ArgumentOutOfRangeException"></exception>
    public PcapDeviceEthernetPacketSender(
        LibPcapLiveDevice device,
        IPAddress sourceIpAddress,
        DeviceModes deviceMode = DeviceModes.Promiscuous,
        string? filter = null,
        int readTimeoutMilliseconds = 100)
    {
        ArgumentNullException.ThrowIfNull(device);
        ArgumentNullException.ThrowIfNull(sourceIpAddress);
        ArgumentOutOfRangeException.ThrowIfNegative(readTimeoutMilliseconds);

        // The sender works on its own clone, so disposing it closes only the clone and leaves the
        // caller's device object untouched.
        _device = device.Clone();

        _sourceIpAddress = sourceIpAddress;
        // Taken from the passed device rather than the clone; the MAC is fixed for the sender's
        // lifetime.
        _sourceMacAddress = device.MacAddress;

        _deviceMode = deviceMode;
        _filter = filter;
        _readTimeoutMilliseconds = readTimeoutMilliseconds;

        try
        {
            // If opening or setting the filter throws, the clone is released here because no
            // caller will ever hold this half-built instance to dispose it.
            InitializeDevice();
        }
        catch
        {
            _device.Dispose();
            throw;
        }
    }

    /// <summary>
    /// The source IP address used when sending packets
    /// </summary>
    public IPAddress SourceIpAddress => _sourceIpAddress;
    /// <summary>
    /// The source MAC address used when sending packets
    /// </summary>
    public PhysicalAddress SourceMacAddress => _sourceMacAddress;

    public event EventHandler<EthernetPacketReceivedEventArgs>? PacketReceived;

    /// <summary>
    /// Open the device and set the packet filter
    /// </summary>
    private void InitializeDevice()
    {
        // A clone may already be open; opening it again is skipped. The 1000 is the device read
        // timeout in milliseconds, separate from the poll delay used by the loops.
        if (!_device.Opened)
        {
            _device.Open(_deviceMode, 1000);
        }

        // Set filter if specified
        if (!string.IsNullOrWhiteSpace(_filter))
        {
            // A null, empty or whitespace filter leaves the device unfiltered, capturing every
            // frame the mode allows.
            _device.Filter = _filter;
        }
    }

    /// <summary>
    /// Send an Ethernet frame
    /// </summary>
    public Task<bool> SendPacket(ReadOnlyMemory<byte> ethernetPacketData, CancellationToken cancellationToken)
    {
        // An empty frame is reported as not sent without touching the device.
        ObjectDisposedException.ThrowIf(_disposed, this);

        if (ethernetPacketData.IsEmpty)
            return Task.FromResult(false);

        try
        {
            // Send the frame
            _device.SendPacket(ethernetPacketData.Span, null);
            return Task.FromResult(true);
        }
        catch (Exception) when (!cancellationToken.IsCancellationRequested)
        {
            return Task.FromResult(false);
        }
    }

    /// <summary>
    /// Start a continuous background capture that will raise PacketReceived for every incoming packet
    /// </summary>
    public async Task StartListeningAsync(CancellationToken cancellationToken)
    {
        ObjectDisposedException.ThrowIf(_disposed, this);

        // Listening and ReceiveUntilMatch share this flag, so only one capture loop can read the
        // device at a time; a second caller throws rather than waits.
        if (Interlocked.CompareExchange(ref _isListening, 1, 0) != 0)
            throw new InvalidOperationException("Already listening for packets.");

        try
        {
            // Use non-blocking mode with periodic checks.
            _device.NonBlockingMode = true;

            while (!cancellationToken.IsCancellationRequested)
            {
                try
                {
                    // Frames of length zero are dropped and raise no event.
                    var (status, data) = GetNextPacket();
                    switch (status)
                    {
                        case GetPacketStatus.PacketRead:
                            if (data != null && data.Length > 0)
                            {
                                OnPacketReceived(new EthernetPacketReceivedEventArgs(data));
                            }
                            break;
                        case GetPacketStatus.ReadTimeout:
                            // A timeout means nothing is queued; waiting here avoids a busy spin.
                            // Cancelling during the delay throws and ends the loop below.
                            await Task.Delay(_readTimeoutMilliseconds, cancellationToken).ConfigureAwait(false);
                            break;
                        case GetPacketStatus.NoRemainingPackets:
                        case GetPacketStatus.Error:
                            // The loop ends without an exception on end-of-capture or a device
                            // error; callers cannot tell this from cancellation.
                            return;
                        default:
                            break;
                    }
                }
                catch (OperationCanceledException)
                {
                    break;
                }
            }
        }
        finally
        {
            // Always cleared, so a later listen or receive can start after cancellation, error or
            // return.
            Interlocked.Exchange(ref _isListening, 0);
        }
    }

    /// <summary>
    /// Gets the next packet if available. The data is null if no packet was read.
    /// </summary>
    private (GetPacketStatus status, byte[]? data) GetNextPacket()
    {
        GetPacketStatus status = _device.GetNextPacket(out var rawCapture);

        if (status != GetPacketStatus.PacketRead)
        {
            return (status, null);
        }

        // The returned array is handed straight to subscribers or callers.
        var packet = rawCapture.GetPacket();
        return (status, packet.Data);
    }

    /// <summary>
    /// Safely invoke the PacketReceived event
    /// </summary>
    protected virtual void OnPacketReceived(EthernetPacketReceivedEventArgs e)
    {
        try
        {
            // Handlers run synchronously on the capture loop, so a slow handler delays reading the
            // next frame.
            PacketReceived?.Invoke(this, e);
        }
        catch
        {
            // Prevent subscriber exceptions from crashing the capture loop
        }
    }

    /// <summary>
    /// Delegate representing a packet filter predicate.
    /// </summary>
    /// <param name="packetData">The packet data to evaluate.</param>
    public delegate bool PacketFilterPredicate(ReadOnlySpan<byte> packetData);

    /// <summary>
    /// Receive packets until the specified filter matches a packet or the cancellation token is signaled
    /// </summary>
    /// <param name="predicate">The predicate to test packets against</param>
    /// <param name="cancellationToken">Cancellation token</param>
    /// <returns></returns>
    /// <exception cref="ObjectDisposedException"></exception>
    /// <exception cref="ArgumentNullException"></exception>
    /// <exception cref="InvalidOperationException">Thrown if another receive operation is already in progress</exception>
    public async Task<EthernetPacketReceiveResult> ReceiveUntilMatch(PacketFilterPredicate predicate, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(predicate);
        ObjectDisposedException.ThrowIf(_disposed, this);

        if (Interlocked.CompareExchange(ref _isListening, 1, 0) != 0)
            throw new InvalidOperationException("Cannot receive packets while already listening.");

        try
        {
            _device.NonBlockingMode = true;

            while (!cancellationToken.IsCancellationRequested)
            {
                try
                {
                    (GetPacketStatus status, byte[]? data) = GetNextPacketFiltered(predicate);

                    // A frame the predicate rejects comes back as PacketRead with null data and
                    // the loop simply polls again.
                    if (status == GetPacketStatus.PacketRead && data != null && data.Length > 0)
                    {
                        return new EthernetPacketReceiveResult(true, data);
                    }

                    switch (status)
                    {
                        case GetPacketStatus.ReadTimeout:
                            await Task.Delay(_readTimeoutMilliseconds, cancellationToken).ConfigureAwait(false);
                            break;
                        case GetPacketStatus.NoRemainingPackets:
                        case GetPacketStatus.Error:
                            return new EthernetPacketReceiveResult(false, ReadOnlyMemory<byte>.Empty);
                        default:
                            break;
                    }
                }
                catch (OperationCanceledException)
                {
                    // Cancellation during the delay yields a failed result rather than an
                    // exception.
                    return new EthernetPacketReceiveResult(false, ReadOnlyMemory<byte>.Empty);
                }
                catch (Exception) when (!cancellationToken.IsCancellationRequested)
                {
                    return new EthernetPacketReceiveResult(false, ReadOnlyMemory<byte>.Empty);
                }
            }
        }
        finally
        {
            Interlocked.Exchange(ref _isListening, 0);
        }

        // Reached when the token was already cancelled before or between polls.
        return new EthernetPacketReceiveResult(false, ReadOnlyMemory<byte>.Empty);
    }

    private (GetPacketStatus status, byte[]? data) GetNextPacketFiltered(PacketFilterPredicate predicate)
    {
        GetPacketStatus status = _device.GetNextPacket(out var rawCapture);

        if (status != GetPacketStatus.PacketRead)
        {
            return (status, null);
        }

        var packet = rawCapture.GetPacket();

        // The predicate sees every frame that passed the device filter, so it runs once per
        // captured frame.
        if (!predicate(packet.Data))
        {
            return (status, null);
        }

        return (status, packet.Data);
    }

    /// <summary>
    /// Dispose
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Dispose
    /// </summary>
    /// <param name="disposing"></param>
    protected virtual void Dispose(bool disposing)
    {
        if (_disposed) return;
        if (disposing)
        {
            // Close only when open, then release the handle; repeated Dispose calls return early
            // on the flag.
            if (_device?.Opened ?? false)
            {
                _device.Close();
            }
            _device?.Dispose();
        }

        _disposed = true;
    }
}
