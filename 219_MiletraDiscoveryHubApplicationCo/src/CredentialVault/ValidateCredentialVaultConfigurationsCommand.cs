/*
 * Request carrying one credential vault configuration to validate, answered with a bool.
 */
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Model.CredentialVault;

namespace Miletra.Discovery.Hub.Application.Contracts.CredentialVault;

public record ValidateCredentialVaultConfigurationsCommand(CredentialVaultConfiguration CredentialVaultConfiguration) : IRequest<bool>;
