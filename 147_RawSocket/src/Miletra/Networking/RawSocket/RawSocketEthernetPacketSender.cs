using Miletra.Networking.Abstractions;
using System;
using System.Buffers;
using System.Diagnostics.CodeAnalysis;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.Versioning;
using System.Threading;
using System.Threading.Tasks;

namespace Miletra.Networking.RawSocket
{
    /// <summary>
    /// A raw socket-based implementation of <see cref="IEthernetPacketSender"/>.
    /// </summary>
    public class RawSocketEthernetPacketSender : IEthernetPacketSender, IDisposable
    {
        /// <summary>
        /// Owned by this instance and disposed with it, so a socket passed in must not be shared
        /// with another sender.
        /// </summary>
        private readonly ISocket _socket;
        /// <summary>
        /// Size of the pooled array rented per receive loop; a frame longer than this is cut short
        /// by the socket, and the rented array may be larger than the size asked for.
        /// </summary>
        private readonly int _receiveBufferSize;
        private readonly SocketFlags _sendFlags;
        private readonly SocketFlags _receiveFlags;
        private bool _disposed;

        /// <summary>
        /// Initializes a new instance of the <see cref="RawSocketEthernetPacketSender"/> class.
        /// </summary>
        /// <param name="socket">The ISocket instance used for sending and receiving packets.</param>
        /// <param name="sourceIpAddress">The source IP address to use for sent packets.</param>
        /// <param name="sourceMacAddress">The source MAC address to use for sent packets.</param>
        /// <param name="receiveBufferSize">The size of the receive buffer, in bytes.</param>
        /// <param name="sendFlags">SocketFlags for send operations.</param>
        /// <param name="receiveFlags">SocketFlags for receive operations.</param>
        public RawSocketEthernetPacketSender(
            ISocket socket,
            IPAddress sourceIpAddress,
            PhysicalAddress sourceMacAddress,
            int receiveBufferSize = 65536,
            SocketFlags sendFlags = SocketFlags.None,
            SocketFlags receiveFlags = SocketFlags.None)
        {
            // All argument checks run before any field is set, so a failed call leaves no
            // half-built instance holding the socket.
            ArgumentNullException.ThrowIfNull(socket);
            ArgumentNullException.ThrowIfNull(sourceIpAddress);
            ArgumentNullException.ThrowIfNull(sourceMacAddress);
            ArgumentOutOfRangeException.ThrowIfNegativeOrZero(receiveBufferSize);

            // Only raw sockets carry whole Ethernet frames, so any other socket type is refused
            // here rather than failing later on the first send.
            if (socket.SocketType != SocketType.Raw)
                throw new ArgumentException("Socket must be a raw socket", nameof(socket));

            _socket = socket;
            SourceIpAddress = sourceIpAddress;
            SourceMacAddress = sourceMacAddress;
            _receiveBufferSize = receiveBufferSize;
            _sendFlags = sendFlags;
            _receiveFlags = receiveFlags;
        }

        /// <inheritdoc />
        public IPAddress SourceIpAddress { get; }

        /// <inheritdoc />
        public PhysicalAddress SourceMacAddress { get; }

        /// <inheritdoc />
        public event EventHandler<EthernetPacketReceivedEventArgs>? PacketReceived;

        /// <summary>
        /// Configures and creates a new instance of <see cref="RawSocketEthernetPacketSender"/> using the specified configuration action, source IP address, and source MAC address.
        /// </summary>
        /// <param name="configureBuilder">An action to configure the raw socket builder used to create the underlying socket.</param>
        /// <param name="sourceIpAddress">The source IP address to use for sent packets.</param>
        /// <param name="sourceMacAddress">The source MAC address to use for sent packets.</param>
        /// <param name="receiveBufferSize">The size of the receive buffer, in bytes.</param>
        /// <param name="sendFlags">SocketFlags for send operations.</param>
        /// <param name="receiveFlags">SocketFlags for receive operations.</param>
        /// <returns>A configured instance of <see cref="RawSocketEthernetPacketSender"/>.</returns>
        [SupportedOSPlatform("Linux")]
        public static RawSocketEthernetPacketSender Create(
            Action<RawSocketBuilder> configureBuilder,
            IPAddress sourceIpAddress,
            PhysicalAddress sourceMacAddress,
            int receiveBufferSize = 65536,
            SocketFlags sendFlags = SocketFlags.None,
            SocketFlags receiveFlags = SocketFlags.None)
        {
            ArgumentNullException.ThrowIfNull(configureBuilder);
            ArgumentNullException.ThrowIfNull(sourceIpAddress);
            ArgumentNullException.ThrowIfNull(sourceMacAddress);

            // The socket starts as an IP-protocol raw socket; the caller's action runs afterwards,
            // so it can override any default the builder sets.
            var builder = new RawSocketBuilder(EthernetProtocolType.Ip);
            configureBuilder(builder);

            // If the constructor below throws, the socket built here is not disposed by this
            // method.
            var socket = builder.Build();
            return new RawSocketEthernetPacketSender(socket, sourceIpAddress, sourceMacAddress, receiveBufferSize, sendFlags, receiveFlags);
        }

        /// <summary>
        ///  Sends an Ethernet packet using the underlying raw socket.
        /// </summary>
		/// <param name="ethernetPacketData">The Ethernet packet data to send.</param>
		/// <param name="cancellationToken">A token to cancel the asynchronous operation.</param>
		/// <returns>A task that represents the asynchronous operation, with a boolean indicating whether the send was successful.</returns>
        public async Task<bool> SendPacket(ReadOnlyMemory<byte> ethernetPacketData, CancellationToken cancellationToken)
        {
            // Checked before the empty-buffer test, so a disposed sender throws even for an empty
            // packet.
            ObjectDisposedException.ThrowIf(_disposed, this);

            // An empty frame is reported as a failed send without touching the socket.
            if (ethernetPacketData.IsEmpty)
                return false;

            try
            {
                int bytesSent = await _socket.SendAsync(ethernetPacketData, _sendFlags, cancellationToken).ConfigureAwait(false);
                // A partial write counts as failure; for example 60 of 64 bytes sent returns
                // false.
                return bytesSent == ethernetPacketData.Length;
            }
            catch (SocketException)
            {
                // Socket errors and cancellation both become false, so callers cannot tell a
                // cancelled send from a failed one by the result alone.
                return false;
            }
            catch (OperationCanceledException)
            {
                return false;
            }
        }

        /// <summary>
        /// Starts continuous background listening for Ethernet packets.
        /// </summary>
        /// <param name="cancellationToken">A token to cancel the asynchronous operation.</param>
        /// <returns>A task that represents the asynchronous listening operation.</returns>
        public async Task StartListeningAsync(CancellationToken cancellationToken)
        {
            ObjectDisposedException.ThrowIf(_disposed, this);

            // One pooled array serves the whole loop and is returned only when the loop ends, so
            // it never reaches event handlers.
            byte[]? buffer = ArrayPool<byte>.Shared.Rent(_receiveBufferSize);
            try
            {
                while (!cancellationToken.IsCancellationRequested)
                {
                    try
                    {
                        int bytesReceived = await _socket.ReceiveAsync(buffer.AsMemory(), _receiveFlags, cancellationToken).ConfigureAwait(false);
                        // A zero-length read is skipped and the loop keeps receiving.
                        if (bytesReceived <= 0)
                            continue;

                        // Handlers get a copy that is exactly the frame length, since the pooled
                        // array is reused on the next receive.
                        byte[] packetData = new byte[bytesReceived];
                        buffer.AsSpan(0, bytesReceived).CopyTo(packetData);

                        // Runs on the receive loop, so a slow handler delays the next receive.
                        OnPacketReceived(new EthernetPacketReceivedEventArgs(packetData));
                    }
                    catch (SocketException) { }
                    catch (OperationCanceledException) { break; }
                }
            }
            finally
            {
                ArrayPool<byte>.Shared.Return(buffer);
            }
        }

        /// <summary>
        /// Raises the <see cref="PacketReceived"/> event.
        /// </summary>
        /// <param name="e">The event arguments.</param>
        protected virtual void OnPacketReceived(EthernetPacketReceivedEventArgs e)
        {
            try
            {
                // Exceptions from handlers are swallowed so that one faulty subscriber cannot end
                // the listening loop.
                PacketReceived?.Invoke(this, e);
            }
            catch
            {
                // no need to throw.
            }
        }

        /// <summary>
        /// Gets the packet predicate delegate. Returns true if packet matches.
        /// This method enables work with Span&lt;byte&gt;, that can't be used in async functions.
        /// </summary>
        /// <param name="packetData">The packet data. Exists only in the operation memory.</param>
        /// <returns>true, if packet match predicate, false otherwize.</returns>
        public delegate bool PacketPredicate(ReadOnlySpan<byte> packetData);

        /// <summary>
        /// Receives packets until predicate matches.
        /// </summary>
        /// <param name="predicate">The packet predicate.</param>
        /// <param name="cancellationToken">A token to cancel the asynchronous operation.</param>
        /// <returns>The received packet.</returns>
        public async Task<EthernetPacketReceiveResult> ReceiveUntilMatch(
            PacketPredicate predicate,
            CancellationToken cancellationToken)
        {
            // The predicate sees the pooled buffer only while it runs and must not keep the span.
            ArgumentNullException.ThrowIfNull(predicate);
            ObjectDisposedException.ThrowIf(_disposed, this);

            byte[]? buffer = ArrayPool<byte>.Shared.Rent(_receiveBufferSize);
            try
            {
                while (!cancellationToken.IsCancellationRequested)
                {
                    try
                    {
                        // Socket errors end this wait at once, while the listening loop ignores
                        // them and keeps reading.
                        int bytesRead = await _socket.ReceiveAsync(buffer, _receiveFlags, cancellationToken).ConfigureAwait(false);
                        // Non-matching frames are dropped, not queued, so they are lost to this
                        // caller.
                        if (bytesRead > 0 && predicate(buffer.AsSpan(0, bytesRead)))
                        {
                            // create a copy because we return the memory to the pool
                            // somebody else might modify it.
                            var packetData = new byte[bytesRead];
                            buffer.AsSpan(0, bytesRead).CopyTo(packetData);

                            return new EthernetPacketReceiveResult(true, packetData);
                        }
                    }
                    catch (SocketException) { break; }
                    catch (OperationCanceledException) { break; }
                }

                // Reached on cancellation or socket error; the result is false with empty data and
                // never an exception.
                return new EthernetPacketReceiveResult(false, ReadOnlyMemory<byte>.Empty);
            }
            finally
            {
                ArrayPool<byte>.Shared.Return(buffer);
            }
        }

        /// <summary>
        /// Releases all resources used by the current instance.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="RawSocketEthernetPacketSender"/> and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Repeated calls do nothing, and the socket is disposed at most once.
            if (_disposed) return;

            if (disposing)
            {
                _socket?.Dispose();
            }

            _disposed = true;
        }
    }
}
