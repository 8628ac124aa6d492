/*
 * Wraps a change-password request as a message whose reply is a LoginResponse.
 */
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Model.Authentication;

namespace Miletra.Discovery.Hub.Application.Contracts.Authentication;

public record ChangePasswordCommand(ChangePasswordRequest Request) : IRequest<LoginResponse>;
