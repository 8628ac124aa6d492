/*
 * Request record, marked with the GenerateApiEndpoint attribute, whose declared response is a list
 * of DbCredential objects.
 */
using Miletra.FluentResults;
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Hub.Application.Contracts.Attributes;
using Miletra.Discovery.Model.Scan;
using System.Collections.Generic;

namespace Miletra.Discovery.Hub.Application.Contracts.CredentialVault
{
    /// <summary>
    /// Types defaults to null, so a caller may send the query without it.
    /// </summary>
    [GenerateApiEndpoint("get-all-db-credentials", false, true)]
    public record GetAllDbCredentialsQuery(ScanCredentialTypes? Types = null) : IRequest<List<DbCredential>>;
}
