/*
 * Defines a request with no fields whose declared response type is MaintenanceConfig, so every
 * instance is equal.
 */
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Model;

namespace Miletra.Discovery.Hub.Application.Contracts.Maintenance;

public record GetMaintenanceConfigQuery : IRequest<MaintenanceConfig>;
