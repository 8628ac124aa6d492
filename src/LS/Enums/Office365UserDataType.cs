namespace LS.Enums
{
    /// <summary>The sub tabs of the Microsoft 365 tab of user.aspx.</summary>
    public enum Office365UserDataType { General = 1 }

    public static class Office365UserDataTypeMethods
    {
        public static string GetIcon(this Office365UserDataType type) => UserSubTab.Icon(type.ToString());
        public static string GetDescription(this Office365UserDataType type) => UserSubTab.Description(type.ToString());
    }
}
