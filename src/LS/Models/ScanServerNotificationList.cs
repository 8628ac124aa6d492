using System.Collections.Generic;
using System.Linq;

namespace LS.Models
{
    /// <summary>The installation notifications of the scanning servers; Contains(kind) tells whether one of that kind is raised.</summary>
    public class ScanServerNotificationList : List<Notification>
    {
        public bool Contains(ScanServerNotifications type) => this.Any(n => n.Type == type);
    }
}
