/*
 * Request carrying a cloud token, installation type and optional integration key; its declared
 * response is a CloudConfiguration.
 */
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Model;

namespace Miletra.Discovery.Hub.Application.Contracts.Syncing;

public record AutolinkToCloudCommand(string CloudToken, InstallationType InstallationType, string IntegrationKey = "") : IRequest<CloudConfiguration>;
