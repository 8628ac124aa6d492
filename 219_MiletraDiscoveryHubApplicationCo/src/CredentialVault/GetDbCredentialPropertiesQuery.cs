/*
 * Requests a DbCredential's properties as a list of CredentialProperty; HideSensitiveData is true
 * unless the caller passes false.
 */
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Model.CredentialVault;
using Miletra.Discovery.Model.Scan;

namespace Miletra.Discovery.Hub.Application.Contracts.CredentialVault;

public record GetDbCredentialPropertiesQuery(DbCredential DbCredential, bool HideSensitiveData = true) :
    IRequest<List<CredentialProperty>>;
