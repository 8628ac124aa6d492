/*
 * Request record wrapping a single Asset, with no response type and value-based equality.
 */
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Model.OT;

namespace Miletra.Discovery.Hub.Application.Contracts.Syncing;

public record MapAndSyncOtAssetToCloudBatchedCommand(Asset Asset) : IRequest;
