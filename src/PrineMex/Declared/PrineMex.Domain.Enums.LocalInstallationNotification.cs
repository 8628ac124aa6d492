// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Domain.Enums.LocalInstallationNotification;

// General is 0 as the console's notifications menu reads tsysInstallationNotifications.Category (LS.Enums.Notification.Category,
// tsysNotificationCategories); no file gives Cloud a number of its own: it stays 0, shown under General
public enum Category { Cloud, General = 0 }

public enum Criticality { Information, Warning }
