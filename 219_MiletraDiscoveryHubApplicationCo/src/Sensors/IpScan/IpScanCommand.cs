/*
 * Request that names a sensor and its scan options and is answered with IpScanStartInfo.
 */
using System;
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Hub.Application.Contracts.Attributes;
using Miletra.Discovery.Model.Scan.ScanOptions;

namespace Miletra.Discovery.Hub.Application.Contracts.Sensors.IpScan;

[GenerateApiEndpoint("scan-ip", false, true)]
public record IpScanCommand(Guid SensorId, ScanOptions ScanOptions, bool AsChild = false) : IRequest<IpScanStartInfo>;
