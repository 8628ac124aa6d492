/*
 * Fieldless request record typed to return a string; all instances compare equal.
 */
using Miletra.Discovery.Common.Messaging;

namespace Miletra.Discovery.Hub.Application.Contracts.Syncing;

public record GetCloudTokenQuery : IRequest<string>;
