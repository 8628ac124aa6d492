/*
 * Declares four parameterless command messages; only UnlinkInstallationCommand names a reply type,
 * UnlinkInstallationReply, while the other three use the untyped IRequest.
 */
using Miletra.Config.Api.Client.Model;
using Miletra.Discovery.Common.Messaging;
using Miletra.FluentResults;

namespace Miletra.Discovery.Hub.Application.Contracts.Linking
{
    public record TryRemoveAndSendUnlinkRequestToClassicOnPremCommand : IRequest;
    public record RemoveCommunicationCertificatesCommand : IRequest;
    public record UnlinkInstallationCommand : IRequest<UnlinkInstallationReply>;
    public record ResetMaintenanceScheduleCommand : IRequest;
}
