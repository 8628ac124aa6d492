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
        /// <summary>Ticket count of each open filter tab (tab id → count), -1 until counted.</summary>
        [Newtonsoft.Json.JsonProperty("TabTicketCount")]
        public Dictionary<int, int> TabTicketCounts { get; } = new Dictionary<int, int>();
        /// <summary>Whether the knowledge base's search index is being built (the top bar shows it).</summary>
        public bool BuildingIndex { get; set; }
        public bool AboveAssetLimit { get; set; }
        public bool Above10PercentOfAssetLimitMargin { get; set; }
        /// <summary>The mail servers whose last sending failed, as the application keeps them (server, error).</summary>
        public List<string[]> Mailservers { get; private set; } = new List<string[]>();

        // WR-5: the helpdesk cache as the scripts' view of it (JsHelpdeskCache), which the tasks widget keeps
        public static implicit operator WS.Exclude.JsHelpdeskCache(HelpdeskCache cache)
        {
            var js = new WS.Exclude.JsHelpdeskCache { EventReminders = cache.EventReminders };
            lock (cache.TabTicketCounts)
                foreach (var count in cache.TabTicketCounts) js.TabTicketCount[count.Key.ToString()] = count.Value;
            return js;
        }

        public void SetMailservers(List<string[]> mailservers) => Mailservers = new List<string[]>(mailservers);

        /// <summary>The cache as the main master's heartbeat reads it (TabTicketCount, BuildingIndex, …).</summary>
        public string GetJson()
        {
            lock (TabTicketCounts) return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public void AddFilterTab(int tabId)
        {
            lock (TabTicketCounts) TabTicketCounts[tabId] = -1;
        }

        /// <summary>Counts the tickets of each of the user's open filter tabs again.</summary>
        public void RefreshTabsTicketCount(bool onlyChanged, bool notify)
        {
            var user = User.Current();
            Dictionary<int, System.Data.DataRow> tabs;
            lock (user.TabsLock) tabs = new Dictionary<int, System.Data.DataRow>(user.Tabs);
            lock (TabTicketCounts)
            {
                TabTicketCounts.Clear();
                foreach (var tab in tabs) TabTicketCounts[tab.Key] = tab.Value["title"].ToString() == "0" ? 0 : WS.HelpdeskActions.CountTickets(tab.Value);
            }
        }
    }
}
