/*
 * Request record carrying one Guid identifier, whose declared response is a single DbCredential.
 */
using System;
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Model.Scan;

namespace Miletra.Discovery.Hub.Application.Contracts.CredentialVault
{
    public record GetDbCredentialByIdQuery(Guid ScanCredentialId) : IRequest<DbCredential>;
}
