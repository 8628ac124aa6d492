/*
 * Requests a list of CredentialProperty for a DbCredential and, unlike
 * GetDbCredentialPropertiesQuery, takes no HideSensitiveData flag.
 */
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Model.CredentialVault;
using Miletra.Discovery.Model.Scan;

namespace Miletra.Discovery.Hub.Application.Contracts.CredentialVault;

public record GetDbCredentialSensitivePropertiesQuery(DbCredential DbCredential) :
    IRequest<List<CredentialProperty>>;
