/*
 * Plain record, not an IRequest; ActionId may be null, the other Guids cannot.
 */
using Miletra.Discovery.Model.Scan;

namespace Miletra.Discovery.Hub.Application.Contracts.Syncing;

public record SyncApiScanToCloudCommand(Guid CommandId, Guid SensorId, ScanSectionInfo ScanSectionInfo, Guid? ActionId);
