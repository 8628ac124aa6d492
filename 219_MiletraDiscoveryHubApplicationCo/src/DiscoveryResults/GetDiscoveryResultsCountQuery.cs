/*
 * Query message answered with a pair of unnamed ints, so callers depend on the element order.
 */
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Hub.Application.Contracts.Attributes;

namespace Miletra.Discovery.Hub.Application.Contracts.DiscoveryResults;

/// <summary>
/// ForDashboard defaults to false.
/// </summary>
[GenerateApiEndpoint("get-discovery-results-count", IsInternalEndpoint: true)]
public record GetDiscoveryResultsCountQuery(bool ForDashboard = false) : IRequest<(int, int)>;
