/*
 * Parameterless query record whose declared response is a sequence of NewVersionInfo entries.
 */
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Communication.CommunicationMessages;

namespace Miletra.Discovery.Hub.Application.Contracts.Update;

public record GetUpdatesReadyToInstallQuery : IRequest<IEnumerable<NewVersionInfo>>;
