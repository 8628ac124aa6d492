/*
 * Request message carrying both the original and the updated or new credential vault
 * configuration, with no typed response.
 */
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Model.CredentialVault;

namespace Miletra.Discovery.Hub.Application.Contracts.CredentialVault;

public record AddOrUpdateCredentialVaultConfigurationCommand(CredentialVaultConfiguration OriginalCredentialVaultConfiguration, CredentialVaultConfiguration UpdatedOrNewCredentialVaultConfiguration) : IRequest;
