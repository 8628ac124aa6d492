/*
 * Command wrapping one SensorInfo report and answered with a PollingMessageModel for the reporting
 * side.
 */
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Communication.CommunicationMessages;

namespace Miletra.Discovery.Hub.Application.Contracts.Sensors.OT
{
    public record ReportSensorCommand(SensorInfo SensorInfo) : IRequest<PollingMessageModel>;
}
