/*
 * Request record carrying a string and a Guid, with no response type.
 */
using Miletra.Discovery.Common.Messaging;

namespace Miletra.Discovery.Hub.Application.Contracts.Syncing;

public record SyncJsonToFileCommand(string Json, Guid Id) : IRequest;
