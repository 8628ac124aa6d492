/*
 * Describes one region's service endpoints and whether it is the main region. Values come only
 * from the primary constructor, and afterwards the properties can only be written from inside the
 * class.
 */
using System.Text.Json.Serialization;

namespace Miletra.OnPremise.AutoUpdate.Domain.Migration;

public class MultiregionConfig(
    string region, bool isMain, string edgeGrpcUrl, string edgeGraphQLUrl, string authenticationUrl,
    string authenticationAudience,
    string installersVersionApiUrl)
{
    /// <summary>
    /// JsonInclude makes System.Text.Json treat a property with a private setter as part of the
    /// serialized shape. Every property below carries it for the same reason.
    /// </summary>
    [JsonInclude]
    public string Region { get; private set; } = region;

    [JsonInclude]
    public bool IsMain { get; private set; } = isMain;

    [JsonInclude]
    public string EdgeGrpcUrl { get; private set; } = edgeGrpcUrl;

    [JsonInclude]
    public string EdgeGraphQLUrl { get; private set; } = edgeGraphQLUrl;

    [JsonInclude]
    public string AuthenticationUrl { get; private set; } = authenticationUrl;

    [JsonInclude]
    public string AuthenticationAudience { get; private set; } = authenticationAudience;

    [JsonInclude]
    public string InstallersVersionApiUrl { get; private set; } = installersVersionApiUrl;
}
