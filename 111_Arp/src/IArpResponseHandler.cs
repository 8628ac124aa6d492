/*
 * Declares one method that takes text output, a regex rule and a local interface, and returns
 * nothing, so any responses can only be handed back through the passed set.
 */
using Miletra.NetworkInterfaces.Model;
using Miletra.Protocols.Arp.Model;

internal interface IArpResponseHandler
{
    void HandleResponses(
        string output,
        HashSet<ArpLookupResponse> responses,
        RegexRule rule,
        LocalNetworkInterface nic);
}
