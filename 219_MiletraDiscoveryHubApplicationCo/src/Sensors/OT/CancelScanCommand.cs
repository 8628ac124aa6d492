/*
 * Command with no result that carries the scan target id and the ISensorScanServiceClient to use
 * for it.
 */
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Communication.OT;

namespace Miletra.Discovery.Hub.Application.Contracts.Sensors.OT
{
    public record CancelScanCommand(ISensorScanServiceClient Client, Guid ScanTargetId) : IRequest;
}
