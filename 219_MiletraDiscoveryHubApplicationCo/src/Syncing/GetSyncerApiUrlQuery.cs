/*
 * Fieldless request record declaring a string response and taking no inputs.
 */
using Miletra.Discovery.Common.Messaging;

namespace Miletra.Discovery.Hub.Application.Contracts.Syncing;

public record GetSyncerApiUrlQuery : IRequest<string>;
