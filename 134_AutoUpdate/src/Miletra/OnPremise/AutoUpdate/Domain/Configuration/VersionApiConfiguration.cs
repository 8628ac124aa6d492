/*
 * Immutable settings for the version endpoint: the URL and channel come from the constructor,
 * ItChannel defaults to "stable", and InstanceId and Iteration can be set only during
 * initialization.
 */
using System.Diagnostics;

namespace Miletra.OnPremise.AutoUpdate.Domain.Configuration;

[DebuggerDisplay("EndpointUrl: {EndpointUrl} Channel: {Channel}")]
public class VersionApiConfiguration(string endpointUrl, string channel, string itChannel = "stable")
{
    public string EndpointUrl { get; } = endpointUrl;
    public string Channel { get; } = channel;
    public string ItChannel { get; } = itChannel;
    public string InstanceId { get; init; } = string.Empty;
    public int Iteration { get; init; }
}
