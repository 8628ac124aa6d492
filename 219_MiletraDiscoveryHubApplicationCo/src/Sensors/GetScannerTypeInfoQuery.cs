/*
 * Query pairing a ScannerType with the ScannerTypeInfo kind being asked for; the answer comes back
 * as a plain string.
 */
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Model.Scan;

namespace Miletra.Discovery.Hub.Application.Contracts.Sensors
{
    public record GetScannerTypeInfoQuery(ScannerType ScannerType, ScannerTypeInfo InfoType) : IRequest<string>;
}
