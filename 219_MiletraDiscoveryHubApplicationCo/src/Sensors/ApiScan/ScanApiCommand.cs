/*
 * Immutable request that names one sensor and the scan options to run on it, answered with a bool.
 */
using System;
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Hub.Application.Contracts.Attributes;
using Miletra.Discovery.Model.Scan.ScanOptions;

namespace Miletra.Discovery.Hub.Application.Contracts.Sensors.ApiScan;

[GenerateApiEndpoint("scan-api", false, true)]
public record ScanApiCommand(Guid SensorId, ScanOptions ScanOptions) : IRequest<bool>;
