/*
 * Request record with an empty positional parameter list and no response type.
 */
using Miletra.Discovery.Common.Messaging;

namespace Miletra.Discovery.Hub.Application.Contracts.Syncing;

public record RemoveMiletraSiteCertificateCommand() : IRequest;
