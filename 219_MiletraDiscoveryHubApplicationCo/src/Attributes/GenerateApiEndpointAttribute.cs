/*
 * Marks a class, and only a class, with an endpoint name plus remote-access and authorization
 * flags that are exposed as settable properties.
 */
namespace Miletra.Discovery.Hub.Application.Contracts.Attributes;

[AttributeUsage(AttributeTargets.Class)]
public class GenerateApiEndpointAttribute(string endpointName, bool allowRemotely = false,
    bool toBeAuthorized = true, bool isAnonymous = false, bool isInternal = false, bool IsInternalEndpoint = false,
    bool isRedirectToLegacy = false, bool useGeneratedSdk = false, bool Cached = false, bool CanBeAnonymous = false) : Attribute
{
    public string EndpointName { get; set; } = endpointName;
    public bool AllowRemotely { get; set; } = allowRemotely;
    /// <summary>
    /// Defaults to true, while AllowRemotely defaults to false.
    /// </summary>
    public bool ToBeAuthorized { get; set; } = toBeAuthorized;
}
