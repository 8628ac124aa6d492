/*
 * Request message that wraps a single NotificationMessage and declares no result type.
 */
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Model.Notifications;

namespace Miletra.Discovery.Hub.Application.Contracts.Notifications;

public record HandleNotificationMessageCommand(NotificationMessage Message) : IRequest;
