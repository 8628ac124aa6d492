using LS.Enums.Notification;

namespace LS.Models
{
    /// <summary>An entry of the installation notifications menu (LsLocalInstallationNotificationControl).</summary>
    public class LocalInstallationNotification
    {
        public string Title { get; set; } = "";
        public string Icon { get; set; } = "";
        public string Description { get; set; } = "";
        public string MenuUrl { get; set; } = "";
        public string CustomMenuUrlTitle { get; set; }
        public string KbUrl { get; set; } = "";
        public string CustomKbUrlTitle { get; set; }
        public Criticality Criticality { get; set; }
        public Category Category { get; set; }
    }
}
