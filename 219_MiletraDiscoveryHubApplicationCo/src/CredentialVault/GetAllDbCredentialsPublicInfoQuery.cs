/*
 * Parameterless request record whose declared response is a list of DbCredential objects.
 */
using System.Collections.Generic;
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Model.Scan;

namespace Miletra.Discovery.Hub.Application.Contracts.CredentialVault
{
    public record GetAllDbCredentialsPublicInfoQuery() : IRequest<List<DbCredential>>;
}
