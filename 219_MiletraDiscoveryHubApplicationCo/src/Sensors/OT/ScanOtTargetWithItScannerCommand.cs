/*
 * Command with no result that carries a single ITScanRequest and returns nothing to the sender.
 */
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Communication.CommunicationMessages;

namespace Miletra.Discovery.Hub.Application.Contracts.Sensors.OT
{
    public record ScanOtTargetWithItScannerCommand(ITScanRequest ItScanRequest) : IRequest;
}
