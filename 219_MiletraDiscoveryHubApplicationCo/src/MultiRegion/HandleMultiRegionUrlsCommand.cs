/*
 * Request message that carries a region and an environment string and declares no result type.
 */
using Miletra.Discovery.Common.Messaging;

namespace Miletra.Discovery.Hub.Application.Contracts.MultiRegion;

public record HandleMultiRegionUrlsCommand(string Region, string Environment) : IRequest;
