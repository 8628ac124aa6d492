/*
 * Assigns a boolean Value to one of the three AuthenticationOption members; the message returns
 * nothing.
 */
using Miletra.Discovery.Common.Messaging;

namespace Miletra.Discovery.Hub.Application.Contracts.Authentication
{
    public enum AuthenticationOption
    {
        EnableBuiltInAdmin,
        LocalAccountAllowed,
        RequirePasswordChange
    }

    public record SetAuthenticationOptionCommand(AuthenticationOption Option, bool Value) : IRequest;
}
