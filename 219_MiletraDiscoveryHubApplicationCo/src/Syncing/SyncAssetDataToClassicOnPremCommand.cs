/*
 * Request record carrying a JSON string and declaring no response type.
 */
using Miletra.Discovery.Common.Messaging;

namespace Miletra.Discovery.Hub.Application.Contracts.Syncing;

public record SyncAssetDataToClassicOnPremCommand(string Json) : IRequest;
