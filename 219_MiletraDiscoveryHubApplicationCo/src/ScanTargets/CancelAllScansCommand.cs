/*
 * Request record for cancelling scans that names scan groups, a sensor Guid and a sensor type, and
 * declares no response value.
 */
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Hub.Application.Contracts.Attributes;
using Miletra.Discovery.Hub.Application.Contracts.Models;
using Miletra.Discovery.Model;
using Miletra.Discovery.Model.ScanQueue;
using Miletra.FluentResults;

namespace Miletra.Discovery.Hub.Application.Contracts.ScanTargets;

public record CancelAllScansCommand(ScanGroups ScanGroups, Guid SensorId, SensorType SensorType) : IRequest;
