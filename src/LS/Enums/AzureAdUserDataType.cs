namespace LS.Enums
{
    /// <summary>The sub tabs of the Entra ID (Azure AD) tab of user.aspx.</summary>
    public enum AzureAdUserDataType { General = 1, Address = 2, Phone = 3, Organization = 4, Audit = 5 }

    public static class AzureAdUserDataTypeMethods
    {
        public static string GetIcon(this AzureAdUserDataType type) => UserSubTab.Icon(type.ToString());
        public static string GetDescription(this AzureAdUserDataType type) => UserSubTab.Description(type.ToString());
    }
}
