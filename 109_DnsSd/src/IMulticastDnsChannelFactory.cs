/*
 * Creates a multicast DNS channel for one interface target and its settings.
 */
using Miletra.Protocols.DnsSd;

internal interface IMulticastDnsChannelFactory
{
    IMulticastDnsChannel CreateChannel(MulticastDnsTarget target, DnsSdClientMulticastSettings settings);
}
