/*
 * Query record carrying one sensor Guid; its declared response is a sequence of
 * ScanTargetConfiguration values.
 */
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Hub.Application.Contracts.Models;
using Miletra.Discovery.Model.Scan;

namespace Miletra.Discovery.Hub.Application.Contracts.ScanTargets;

public record GetScanTargetConfigurationsBySensorIdQuery(Guid SensorId) : IRequest<IEnumerable<ScanTargetConfiguration>>;
