/*
 * Request record carrying one InstallationMessageType and declaring no response.
 */
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Hub.Application.Contracts.Attributes;
using Miletra.Discovery.Model.Syncing;

namespace Miletra.Discovery.Hub.Application.Contracts.Syncing;

/// <summary>
/// The attribute receives a string and two false flags, whose meaning is defined by
/// GenerateApiEndpoint.
/// </summary>
[GenerateApiEndpoint("sync-installation-cloud", false, false)]
public record SyncInstallationToCloudCommand(InstallationMessageType InstallationMessageType) : IRequest;
