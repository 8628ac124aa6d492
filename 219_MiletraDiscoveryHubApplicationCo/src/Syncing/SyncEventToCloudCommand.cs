/*
 * Record holding a name, entity id, proto Action value and any protobuf IMessage.
 */
using Google.Protobuf;

namespace Miletra.Discovery.Hub.Application.Contracts.Syncing;

public record SyncEventToCloudCommand(string Name, Guid EntityId, Miletra.Discovery.Model.Proto.Events.Action Action, IMessage Event);
