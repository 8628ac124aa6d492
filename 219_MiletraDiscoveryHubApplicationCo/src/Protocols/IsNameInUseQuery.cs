/*
 * Query about a name, answered with a bool; IdToExclude is optional and defaults to null.
 */
using Miletra.Discovery.Common.Messaging;

namespace Miletra.Discovery.Hub.Application.Contracts.Protocols;

public record IsNameInUseQuery(string Name, Guid? IdToExclude = default) : IRequest<bool>;
