using System.Collections.Generic;
using System.Linq;

namespace LS.Models
{
    /// <summary>The installation notifications of the scanning servers; Contains(kind) tells whether one of that kind is raised.</summary>
    public class ScanServerNotificationList : List<Notification>
    {
        public bool Contains(ScanServerNotifications type) => this.Any(n => n.Type == type);

        /// <summary>The list of the notifications a page gathered in a bag (the helpdesk cache refresh), in the bag's order.</summary>
        public static implicit operator ScanServerNotificationList(System.Collections.Concurrent.ConcurrentBag<Notification> bag)
        {
            var list = new ScanServerNotificationList();
            list.AddRange(bag);
            return list;
        }
    }
}
