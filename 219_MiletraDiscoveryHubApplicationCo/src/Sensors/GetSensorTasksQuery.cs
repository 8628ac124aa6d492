/*
 * Query built from an earlier GetOrCreateSensorResponse together with the SensorIdentification, so
 * both must be in hand before it is sent; it is answered with a list of ClientTasks.
 */
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Communication.CommunicationMessages;
using Miletra.Discovery.Model;
using Miletra.Discovery.Model.SensorIdentificationInfo;

namespace Miletra.Discovery.Hub.Application.Contracts.Sensors
{
    public record GetSensorTasksQuery(GetOrCreateSensorResponse SensorResponse, SensorIdentification SensorIdentification) : IRequest<List<ClientTasks>>;
}
