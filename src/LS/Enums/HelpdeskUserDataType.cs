namespace LS.Enums
{
    /// <summary>The sub tabs of the helpdesk tab of user.aspx.</summary>
    public enum HelpdeskUserDataType { General = 1 }

    public static class HelpdeskUserDataTypeMethods
    {
        public static string GetIcon(this HelpdeskUserDataType type) => UserSubTab.Icon(type.ToString());
        public static string GetDescription(this HelpdeskUserDataType type) => UserSubTab.Description(type.ToString());
    }
}
