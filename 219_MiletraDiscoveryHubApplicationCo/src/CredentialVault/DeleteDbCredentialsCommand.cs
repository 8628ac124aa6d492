/*
 * Request to delete the listed scan credential ids, with no typed response.
 */
using Miletra.Discovery.Common.Messaging;

namespace Miletra.Discovery.Hub.Application.Contracts.CredentialVault;

/// <summary>
/// SiteId and InstallKey default to null and SendAckToCloud to false when omitted.
/// </summary>
public record DeleteDbCredentialsCommand(IEnumerable<Guid> ScanCredentialIdsToDelete, Guid? SiteId = null, Guid? InstallKey = null, bool SendAckToCloud = false) : IRequest;
