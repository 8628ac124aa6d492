/*
 * Parameterless request record for the messaging contract; it declares no response type.
 */
using Miletra.Discovery.Common.Messaging;
using NodaTime;

namespace Miletra.Discovery.Hub.Application.Contracts.CredentialVault
{
    public record DeleteAllCredentialsWithCloudIdCommand() : IRequest;
}
