/*
 * Carries one HubConfig value as a request message that declares no result type.
 */
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Model;
using Miletra.FluentResults;

namespace Miletra.Discovery.Hub.Application.Contracts.Maintenance;

public record SaveHubConfigCommand(HubConfig HubConfig) : IRequest;
