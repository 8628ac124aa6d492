using System.ComponentModel;

namespace LS.Enums.Notification
{
    /// <summary>Sections of the installation notifications menu, in the order they are shown.</summary>
    public enum Category
    {
        [Description("General")] General = 0,
        [Description("License")] License = 1,
        [Description("Devices")] ConfigurationDevices = 2,
        [Description("Users and groups")] ConfigurationUsersGroups = 3,
        [Description("Roles and permissions")] ConfigurationRolesPermissions = 4,
        [Description("Data")] ConfigurationData = 7,
        [Description("Remote agents")] RemoteAgent = 5,
        [Description("Updates")] Update = 6,
    }
}
