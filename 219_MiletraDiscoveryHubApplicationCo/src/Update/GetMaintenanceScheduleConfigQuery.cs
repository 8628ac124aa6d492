/*
 * Parameterless query record whose declared response is a MaintenanceScheduleConfig communication
 * message.
 */
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Communication.CommunicationMessages;

namespace Miletra.Discovery.Hub.Application.Contracts.Update;

public record GetMaintenanceScheduleConfigQuery : IRequest<MaintenanceScheduleConfig>;
