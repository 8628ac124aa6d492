namespace LS.Enums
{
    /// <summary>The sub tabs of an Exchange tab of user.aspx.</summary>
    public enum ExchangeUserDataType { OnPremises = 1,
        // WR-2
        User = 2,
    }

    public static class ExchangeUserDataTypeMethods
    {
        public static string GetIcon(this ExchangeUserDataType type) => UserSubTab.Icon(type.ToString());
        public static string GetDescription(this ExchangeUserDataType type) => UserSubTab.Description(type.ToString());
    }
}
