using Miletra.FluentResults;
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Hub.Application.Contracts.Attributes;
using Miletra.Discovery.Model.Scan;

namespace Miletra.Discovery.Hub.Application.Contracts.CredentialVault
{
    /// <summary> Add or update db credential </summary>
    /// <param name="UpdatedOrNewScanCredential"></param>
    /// <param name="IsNewCredential"> whether the credential is new or an existing one is updated </param>
    /// <param name="IsCloudCredential"> whether the credential is a cloud credential, who's values are not visible and hence handled differently </param>
    [GenerateApiEndpoint("add-or-update-db-credential", false, true)]
    public record AddOrUpdateDbCredentialCommand(DbCredential UpdatedOrNewScanCredential, bool IsNewCredential, bool IsCloudCredential = false) : IRequest;
}
