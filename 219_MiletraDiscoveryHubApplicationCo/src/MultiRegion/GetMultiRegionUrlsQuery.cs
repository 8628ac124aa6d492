/*
 * Defines a request with no fields whose declared response type is MultiRegionUrls, so every
 * instance is equal.
 */
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Model;

namespace Miletra.Discovery.Hub.Application.Contracts.MultiRegion;

public record GetMultiRegionUrlsQuery : IRequest<MultiRegionUrls>;
