/*
 * Request record carrying one Asset and declaring no response type; equality compares that Asset.
 */
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Model.OT;

namespace Miletra.Discovery.Hub.Application.Contracts.Syncing;

public record MapAndSyncOtAssetToClassicOnPremBatchedCommand(Asset Asset) : IRequest;
