/*
 * Query message answered with a single int count of AD discovery results.
 */
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Hub.Application.Contracts.Attributes;

namespace Miletra.Discovery.Hub.Application.Contracts.DiscoveryResults;

/// <summary>
/// ForDashboard stays false unless a caller sets it.
/// </summary>
[GenerateApiEndpoint("get-discovery-ad-results-count", IsInternalEndpoint: true)]
public record GetDiscoveryADResultsCountQuery(bool ForDashboard = false) : IRequest<int>;
