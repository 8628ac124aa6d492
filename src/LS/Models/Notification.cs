using LS.Enums.Notification;

namespace LS.Models
{
    /// <summary>An installation notification raised by a scanning server (a row of tsysInstallationNotifications).</summary>
    public class Notification
    {
        public ScanServerNotifications Type { get; set; }
        public Category Category { get; set; }
        public Criticality Criticality { get; set; }
        public string Title { get; set; } = "";
        public string FullDescription { get; set; } = "";
        public string Icon { get; set; } = "";
        public string MenuUrl { get; set; } = "";
        public string KbUrl { get; set; } = "";
    }
}
