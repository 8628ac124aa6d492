/*
 * Record of a CloudConfigurationStatus and a string, implementing no request interface.
 */
using Miletra.Discovery.Model;

namespace Miletra.Discovery.Hub.Application.Contracts.Syncing;

public record UpdateSyncStatusCommand(
    CloudConfigurationStatus NewStatus,
    string StatusMessage);
