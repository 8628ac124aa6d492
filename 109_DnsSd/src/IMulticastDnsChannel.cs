/*
 * Abstracts a disposable multicast DNS transport: configure it for one interface target, then send
 * packets and await responses.
 */
using Miletra.Protocols.DnsSd;
using System;
using System.Threading;
using System.Threading.Tasks;

internal interface IMulticastDnsChannel : IDisposable
{
    void Configure(MulticastDnsTarget target, DnsSdClientMulticastSettings settings);

    Task SendAsync(byte[] packet, CancellationToken cancellationToken);

    Task<MulticastResponse> ReceiveAsync(CancellationToken cancellationToken);
}
