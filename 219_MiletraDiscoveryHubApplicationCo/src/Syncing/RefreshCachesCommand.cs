/*
 * Parameterless request record; IRequest without a type argument declares no response value.
 */
using Miletra.Discovery.Common.Messaging;
using Miletra.FluentResults;

namespace Miletra.Discovery.Hub.Application.Contracts.Syncing;

public record RefreshCachesCommand : IRequest;
