/*
 * Parameterless request record with no filter input, whose declared response is a list of
 * CredentialVaultConfiguration objects.
 */
using System.Collections.Generic;
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Model.CredentialVault;

namespace Miletra.Discovery.Hub.Application.Contracts.CredentialVault
{
    public record GetAllCredentialVaultConfigurationsQuery() : IRequest<List<CredentialVaultConfiguration>>;
}
