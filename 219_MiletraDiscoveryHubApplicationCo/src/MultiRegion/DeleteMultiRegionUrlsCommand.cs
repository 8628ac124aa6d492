/*
 * Defines a request with no fields that declares no response type, so every instance is equal.
 */
using Miletra.Discovery.Common.Messaging;

namespace Miletra.Discovery.Hub.Application.Contracts.MultiRegion;

public record DeleteMultiRegionUrlsCommand : IRequest;
