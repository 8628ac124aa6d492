/*
 * Wraps one MaintenanceConfig, exposed as Config, in a request declaring no result type.
 */
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Model;
using Miletra.FluentResults;

namespace Miletra.Discovery.Hub.Application.Contracts.Maintenance;

public record SaveMaintenanceConfigCommand(MaintenanceConfig Config) : IRequest;
