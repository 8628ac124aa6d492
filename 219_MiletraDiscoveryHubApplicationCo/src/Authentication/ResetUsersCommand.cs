/*
 * Carries no data and expects no result value; all instances compare equal.
 */
using Miletra.Discovery.Common.Messaging;

namespace Miletra.Discovery.Hub.Application.Contracts.Authentication;

public record ResetUsersCommand : IRequest;
