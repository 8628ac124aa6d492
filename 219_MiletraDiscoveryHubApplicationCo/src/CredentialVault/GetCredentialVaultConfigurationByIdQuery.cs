/*
 * Request record carrying one Guid identifier, whose declared response is a single
 * CredentialVaultConfiguration.
 */
using System;
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Model.CredentialVault;

namespace Miletra.Discovery.Hub.Application.Contracts.CredentialVault
{
    public record GetCredentialVaultConfigurationByIdQuery(Guid ConfigurationId) : IRequest<CredentialVaultConfiguration>;
}
