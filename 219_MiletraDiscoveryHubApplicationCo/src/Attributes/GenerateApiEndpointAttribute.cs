namespace Miletra.Discovery.Hub.Application.Contracts.Attributes;

/// <summary>
/// Only classes can carry this attribute, once each; endpoints default to local-only and
/// authorised.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public class GenerateApiEndpointAttribute(string endpointName, bool allowRemotely = false,
    bool toBeAuthorized = true) : Attribute
{
    public string EndpointName { get; set; } = endpointName;
    public bool AllowRemotely { get; set; } = allowRemotely;
    public bool ToBeAuthorized { get; set; } = toBeAuthorized;
}
