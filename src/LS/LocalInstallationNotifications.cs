using LS.Models;

namespace LS
{
    /// <summary>Notifications of this installation the notification menu lists; WR-14: the one the sync server raises when its
    /// first full push of the installation's data to the cloud site is done (the link page looks it up by its title).</summary>
    public static class LocalInstallationNotifications
    {
        public static LocalInstallationNotification AdpInitialPushComplete { get; } = new LocalInstallationNotification
        {
            Title = "Initial push to the Cloud complete",
            Icon = "check-circle.png",
            Category = Enums.Notification.Category.General,
            Criticality = Enums.Notification.Criticality.Low,
        };
    }
}
