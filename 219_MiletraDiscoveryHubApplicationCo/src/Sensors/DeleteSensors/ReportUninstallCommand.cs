/*
 * Request that carries one sensor id and uses the non-generic IRequest, so it declares no reply
 * type.
 */
using System;
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Hub.Application.Contracts.Attributes;
using Miletra.Discovery.Model.Scan.ScanOptions;
using Miletra.FluentResults;

namespace Miletra.Discovery.Hub.Application.Contracts.Sensors.DeleteSensors
{
    [GenerateApiEndpoint("report-sensor-uninstall", true)]
    public record ReportUninstallCommand(Guid SensorId) : IRequest;
}
