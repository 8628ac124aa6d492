/*
 * Defines a request with no fields whose declared response type is HubConfig, so every instance is
 * equal.
 */
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Model;

namespace Miletra.Discovery.Hub.Application.Contracts.Maintenance;

public record GetHubConfigQuery : IRequest<HubConfig>;
