/*
 * Argument-free request whose handler returns a list of Device, tagged so an API endpoint named
 * get-all-devices is generated for it.
 */
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Hub.Application.Contracts.Attributes;
using Miletra.Discovery.Model.IT.Device;

namespace Miletra.Discovery.Hub.Application.Contracts.Devices;

[GenerateApiEndpoint("get-all-devices",
    isAnonymous: false,
    isInternal: true)]
public record GetAllDevicesQuery() : IRequest<List<Device>>;
