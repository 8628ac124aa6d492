/*
 * Request record carrying a list of Asset objects; it declares no response type.
 */
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Model.OT;

namespace Miletra.Discovery.Hub.Application.Contracts.Syncing;

public record AddOtAssetsToSyncingCommand(List<Asset> Assets) : IRequest;
