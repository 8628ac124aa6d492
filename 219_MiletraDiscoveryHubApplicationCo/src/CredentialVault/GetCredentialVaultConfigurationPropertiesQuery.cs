using System.Collections.Generic;
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Model.CredentialVault;

namespace Miletra.Discovery.Hub.Application.Contracts.CredentialVault
{
    /// <summary>  Get Credential Vault Configuration Properties    </summary>
    /// <param name="CredentialVaultConfiguration"></param>
    /// <param name="HideSensitiveData">            default hides sensitive data with '*'         </param>
    public record GetCredentialVaultConfigurationPropertiesQuery(CredentialVaultConfiguration CredentialVaultConfiguration, bool HideSensitiveData = true) : IRequest<List<CredentialVaultConfigurationProperty>>;
}
