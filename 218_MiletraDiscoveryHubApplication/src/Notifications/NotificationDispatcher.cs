/*
 * Builds the topic and event-type pairs used for dispatch by reading the EventAttribute entries
 * from each type that the application configuration supplies.
 */
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using Miletra.Discovery.Hub.Application.Configuration;

namespace Miletra.Discovery.Hub.Application.Notifications;

/// <summary>
/// Service to dispatch notifications to other services.  
/// </summary>
[ExcludeFromCodeCoverage]
public class NotificationDispatcher : INotificationDispatcher
{
    private IEnumerable<(string Topic, Type EventType)> CollectEvents()
    {
        var configuration = ConfigureApplication.Configuration();

        foreach (var type in configuration)
        {
            var events = type.GetCustomAttributes<EventAttribute>().ToList();

            // A configured type with no EventAttribute throws MissingMemberException, and the
            // throw happens only when the caller's enumeration reaches that type.
            if (!events.Any())
            {
                throw new MissingMemberException(type.Name, "Must have at least one event attribute defined");
            }

            foreach (var e in events)
            {
                yield return (e.Topic(), type);
            }
        }
    }
}
