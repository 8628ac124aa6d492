/*
 * Parameterless query record whose declared response is a single boolean value.
 */
using Miletra.Discovery.Common.Messaging;

namespace Miletra.Discovery.Hub.Application.Contracts.Update;

public record IsUpdateTriggeredQuery : IRequest<bool>;
