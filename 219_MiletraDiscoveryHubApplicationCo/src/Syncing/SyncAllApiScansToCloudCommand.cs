/*
 * Request record holding one DateTimeOffset reference date and declaring no response type.
 */
using Miletra.Discovery.Common.Messaging;

namespace Miletra.Discovery.Hub.Application.Contracts.Syncing;

public record SyncAllApiScansToCloudCommand(DateTimeOffset RefDate) : IRequest;
