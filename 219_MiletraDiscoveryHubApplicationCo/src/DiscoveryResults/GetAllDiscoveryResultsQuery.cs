/*
 * Query message for discovery results from a named source, answered with a list of
 * DiscoveryResult; its parameters match the AD variant.
 */
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Hub.Application.Contracts.Attributes;
using Miletra.Discovery.Model;
using Miletra.Discovery.Model.DiscoveryResults;

namespace Miletra.Discovery.Hub.Application.Contracts.DiscoveryResults;

/// <summary>
/// Both the filter and the paging default to null.
/// </summary>
[GenerateApiEndpoint("get-all-discovery-results", IsInternalEndpoint: true)]
public record GetAllDiscoveryResultsQuery(
    string DiscoveryResultsSource,
    string SearchPattern = null,
    PagingInfo PagingInfo = null) : IRequest<List<DiscoveryResult>>;
