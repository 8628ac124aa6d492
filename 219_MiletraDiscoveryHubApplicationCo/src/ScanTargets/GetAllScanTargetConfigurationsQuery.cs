/*
 * Query record whose declared response is a sequence of ScanTargetConfiguration values, narrowed
 * by optional type, sensor-type and source arguments.
 */
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Hub.Application.Contracts.Attributes;
using Miletra.Discovery.Hub.Application.Contracts.Models;
using Miletra.Discovery.Model;
using Miletra.Discovery.Model.Scan;

namespace Miletra.Discovery.Hub.Application.Contracts.ScanTargets;

/// <summary>
/// All three parameters default to null, so a query built with no arguments carries no filter
/// values; the attribute key is get-all-scantarget-configurations.
/// </summary>
[GenerateApiEndpoint("get-all-scantarget-configurations")]
public record GetAllScanTargetConfigurationsQuery(ScanTargetType? FilterOnType = null, SensorType? FilterOnSensorType = null, List<ScanTargetConfigurationSource>? FilterOnSources = null) : IRequest<IEnumerable<ScanTargetConfiguration>>;
