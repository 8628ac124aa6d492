/*
 * Names a single user by UserName; the message returns no result.
 */
using Miletra.Discovery.Common.Messaging;

namespace Miletra.Discovery.Hub.Application.Contracts.Authentication;

public record RemoveExistingUserCommand(string UserName) : IRequest;
