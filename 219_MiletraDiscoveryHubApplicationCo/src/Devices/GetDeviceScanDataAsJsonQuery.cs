/*
 * Query by device identifier answered with a string, tagged with the endpoint name
 * get-device-scan-data-as-json.
 */
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Hub.Application.Contracts.Attributes;

namespace Miletra.Discovery.Hub.Application.Contracts.Devices
{
	[GenerateApiEndpoint("get-device-scan-data-as-json", false, true)]
	public record GetDeviceScanDataAsJsonQuery(Guid DeviceId) : IRequest<string>;
}
