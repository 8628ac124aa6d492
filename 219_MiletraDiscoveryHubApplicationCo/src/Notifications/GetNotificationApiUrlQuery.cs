/*
 * Declares a request that carries no data and whose handler answers with one string.
 */
using Miletra.Discovery.Common.Messaging;

namespace Miletra.Discovery.Hub.Application.Contracts.Notifications;

public record GetNotificationApiUrlQuery : IRequest<string>;
