/*
 * Sends a login request answered by a LoginResponse; IsLocalLogin defaults to true unless the
 * caller passes false.
 */
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Model.Authentication;

namespace Miletra.Discovery.Hub.Application.Contracts.Authentication;

public record LoginLocalCommand(LoginRequest Request, bool IsLocalLogin = true) :
    IRequest<LoginResponse>;
