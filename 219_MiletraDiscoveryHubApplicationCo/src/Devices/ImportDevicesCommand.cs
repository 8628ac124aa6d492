/*
 * Command carrying one ExportData payload, answered with a list of Device; unlike the device
 * queries, it has no endpoint attribute.
 */
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Hub.Application.Contracts.Attributes;
using Miletra.Discovery.Model;
using Miletra.Discovery.Model.IT.Device;

namespace Miletra.Discovery.Hub.Application.Contracts.Devices
{
	public record ImportDevicesCommand(ExportData Data) : IRequest<List<Device>>;
}
