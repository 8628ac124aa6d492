/*
 * Request record that carries a whole CredentialVaultConfiguration object and declares a string as
 * its response.
 */
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Model.CredentialVault;

namespace Miletra.Discovery.Hub.Application.Contracts.CredentialVault
{
    public record GetCredentialVaultConfigurationPasswordPropertyQuery(CredentialVaultConfiguration CredentialVaultConfiguration) : IRequest<string>;
}
