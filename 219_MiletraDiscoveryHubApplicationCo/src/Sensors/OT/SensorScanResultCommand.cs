/*
 * Request that carries a sequence of OT scan results and declares no reply type through the
 * non-generic IRequest.
 */
using System.Collections.Generic;
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Model.OT;
using Miletra.FluentResults;

namespace Miletra.Discovery.Hub.Application.Contracts.Sensors.OT;

public record SensorScanResultCommand(IEnumerable<ScanResult> SensorScanResults) : IRequest;
