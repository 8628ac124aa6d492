using System.Collections.Generic;

namespace LS.Models.Helpdesk
{
    /// <summary>What the top bar's notification menus show the user: the scanning servers' installation notifications
    /// and, for agents, unassigned tickets (by ticket id), ticket notifications (by history id) and event reminders.</summary>
    public class HelpdeskCache
    {
        public ScanServerNotificationList ScanServerNotifications { get; set; } = new ScanServerNotificationList();
        public Dictionary<int, UnassignedNotification> Unassigned { get; set; } = new Dictionary<int, UnassignedNotification>();
        public Dictionary<int, Notification> Notifications { get; set; } = new Dictionary<int, Notification>();
        public List<EventNotification> EventReminders { get; set; } = new List<EventNotification>();
    }
}
