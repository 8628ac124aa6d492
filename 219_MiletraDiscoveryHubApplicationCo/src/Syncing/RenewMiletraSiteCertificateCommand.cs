/*
 * Request record carrying two strings and a Guid, with no response type.
 */
using Miletra.Discovery.Common.Messaging;

namespace Miletra.Discovery.Hub.Application.Contracts.Syncing;

public record RenewMiletraSiteCertificateCommand(
    string AccessToken,
    string InstallKey,
    Guid CertificateId) : IRequest;
