/*
 * Request record pairing a first-link flag with a reference date; no response.
 */
using Miletra.Discovery.Common.Messaging;

namespace Miletra.Discovery.Hub.Application.Contracts.Syncing;

public record SyncAllItDevicesCommand(bool IsFirstLinkToCloud, DateTimeOffset RefDate) : IRequest;
