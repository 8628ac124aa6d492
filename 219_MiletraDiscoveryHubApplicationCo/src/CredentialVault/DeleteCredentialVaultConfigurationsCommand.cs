/*
 * Request message naming, by identifier, the credential vault configurations to delete.
 */
using Miletra.Discovery.Common.Messaging;

namespace Miletra.Discovery.Hub.Application.Contracts.CredentialVault;

public record DeleteCredentialVaultConfigurationsCommand(IEnumerable<Guid> CredentialVaultConfigurationIdsToDelete) : IRequest;
