/*
 * Parameterless request with no declared response, tagged with GenerateApiEndpoint using the name
 * trigger-update-hub and two boolean arguments.
 */
using Miletra.Discovery.Hub.Application.Contracts.Attributes;
using Miletra.Discovery.Common.Messaging;
using Miletra.FluentResults;

namespace Miletra.Discovery.Hub.Application.Contracts.Update;

[GenerateApiEndpoint("trigger-update-hub", false, true)]
public record TriggerUpdateHubCommand : IRequest;
