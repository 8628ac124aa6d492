/*
 * Carries no data, so all instances compare equal; its reply is a LoginResponse.
 */
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Model.Authentication;

namespace Miletra.Discovery.Hub.Application.Contracts.Authentication;

public record LoginBuiltInAdminCommand : IRequest<LoginResponse>;
