/*
 * Query for a single device by its identifier, answered with a Device and tagged with the endpoint
 * name get-device.
 */
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Hub.Application.Contracts.Attributes;
using Miletra.Discovery.Model.IT.Device;

namespace Miletra.Discovery.Hub.Application.Contracts.Devices
{
	[GenerateApiEndpoint("get-device", false, true)]
	public record GetDeviceQuery(Guid DeviceId)
		: IRequest<Device>;
}
