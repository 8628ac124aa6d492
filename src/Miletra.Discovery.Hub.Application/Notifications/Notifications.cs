// Missing product code (Miletra.Discovery.Hub.Application.Notifications and ConfigureApplication.Configuration), written
// from 218's NotificationDispatcher: the event types the hub can notify about, each carrying its topic(s).
using System.Reflection;

namespace Miletra.Discovery.Hub.Application.Notifications
{
    public interface INotificationDispatcher;

    /// <summary>Marks a type as a notification event published under a topic.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class EventAttribute(string topic) : Attribute
    {
        public string Topic() => topic;
    }
}

namespace Miletra.Discovery.Hub.Application.Configuration
{
    public static partial class ConfigureApplication
    {
        /// <summary>The notification event types of the hub: the types of this assembly marked with [Event].</summary>
        public static IEnumerable<Type> Configuration() =>
            typeof(ConfigureApplication).Assembly.GetTypes().Where(t => t.GetCustomAttributes<Notifications.EventAttribute>().Any());
    }
}
