/*
 * Query message for user and group discovery results from a named source, answered with a list of
 * DisoveryResultUserAndGroup.
 */
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Hub.Application.Contracts.Attributes;
using Miletra.Discovery.Model;
using Miletra.Discovery.Model.DiscoveryResults;

namespace Miletra.Discovery.Hub.Application.Contracts.DiscoveryResults;

/// <summary>
/// SearchPattern and PagingInfo default to null when a caller omits them.
/// </summary>
[GenerateApiEndpoint("get-all-discovery-ad-results", IsInternalEndpoint: true)]
public record GetAllDiscoveryADResultsQuery(
    string DiscoveryResultsSource,
    string SearchPattern = null,
    PagingInfo PagingInfo = null) : IRequest<List<DisoveryResultUserAndGroup>>;
