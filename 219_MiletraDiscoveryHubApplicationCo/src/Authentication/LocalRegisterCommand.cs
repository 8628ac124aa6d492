/*
 * Carries a create-login request as a message answered with a LoginResponse.
 */
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Model.Authentication;

namespace Miletra.Discovery.Hub.Application.Contracts.Authentication;

public record LocalRegisterCommand(CreateLoginRequest Request) : IRequest<LoginResponse>;
