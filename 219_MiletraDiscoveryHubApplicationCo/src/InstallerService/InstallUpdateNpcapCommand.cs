/*
 * Request message that names, by Guid, the sensor for an Npcap install or update.
 */
using Miletra.Discovery.Common.Messaging;

namespace Miletra.Discovery.Hub.Application.Contracts.InstallerService;

public record InstallUpdateNpcapCommand(Guid SensorId) : IRequest;
