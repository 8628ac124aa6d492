namespace Miletra.Discovery.Hub.Application.Contracts.Assets;

using System.Collections.Generic;
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Model.OT;

/// <summary>
/// Command to set the OT assets status to Syncing.
/// This can contain syncing assets if OT assets have been submitted
/// or be empty when OT credential profiles have been updated.
/// </summary>
public record SetOtAssetsToSyncingStatusCommand
    (DataSyncStatus SyncStatus, IEnumerable<Asset>? Assets = null) : IRequest;
