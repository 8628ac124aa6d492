/*
 * Request message naming the devices to scan; it uses the non-generic IRequest, so no result type
 * is declared.
 */
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Hub.Application.Contracts.Attributes;
using Miletra.Discovery.Model.Scan.ScanOptions;

namespace Miletra.Discovery.Hub.Application.Contracts.Devices;

/// <summary>
/// Omitting ScanTrigger gives MANUAL.
/// </summary>
[GenerateApiEndpoint("scan-devices", IsInternalEndpoint: true)]
public record ScanDevicesCommand(
    IEnumerable<Guid> DeviceIds,
    ScanTrigger ScanTrigger = ScanTrigger.MANUAL) : IRequest;
