namespace LS.Enums
{
    /// <summary>The sub tabs of the on-premises Active Directory tab of user.aspx.</summary>
    public enum OnPremisesAdUserDataType
    {
        General = 1, Address = 2, Phone = 3, Organization = 4, Audit = 5, ExtensionAttributes = 6,
        PhoneInformation = Phone, OrganizationInformation = Organization,
        // WR-2
        AzureAd = 7,
    }

    public static class OnPremisesAdUserDataTypeMethods
    {
        public static string GetIcon(this OnPremisesAdUserDataType type) => UserSubTab.Icon(type.ToString());
        public static string GetDescription(this OnPremisesAdUserDataType type) => UserSubTab.Description(type.ToString());
    }

    /// <summary>Icon and caption of a user page sub tab, from its name (shared by the sub tab enums of every source).</summary>
    internal static class UserSubTab
    {
        internal static string Icon(string name)
        {
            switch (name)
            {
                case "General": return "user16.png";
                case "Address": return "address16.png";
                case "Phone": return "phone16.png";
                case "Organization": return "organization16.png";
                case "Audit": return "audit16.png";
                case "OnPremises": return "exchange16.png";
                default: return "attributes16.png";
            }
        }

        internal static string Description(string name) => name == "ExtensionAttributes" ? "Extension attributes" : name == "OnPremises" ? "On-premises" : name;
    }
}
