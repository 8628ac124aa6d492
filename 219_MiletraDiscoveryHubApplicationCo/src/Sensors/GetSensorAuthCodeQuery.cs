/*
 * Query with no input at all, answered with an AuthKey.
 */
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Model;

namespace Miletra.Discovery.Hub.Application.Contracts.Sensors
{
    public record GetSensorAuthCodeQuery() : IRequest<AuthKey>;
}
