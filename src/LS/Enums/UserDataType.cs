namespace LS.Enums
{
    /// <summary>The sources a user page shows data from; each is one top tab of user.aspx (its value is the tab id).</summary>
    public enum UserDataType
    {
        OnPremisesAd = 1, AzureAd = 2, ExchangeOnPremises = 3, O365 = 4, Office365 = O365, Helpdesk = 5, LocalUser = 6,
    }

    /// <summary>UserDataType as other versions of the tab pages name it.</summary>
    public enum UserDataTab
    {
        OnPremisesAd = UserDataType.OnPremisesAd, AzureAd = UserDataType.AzureAd, ExchangeOnPremises = UserDataType.ExchangeOnPremises,
        O365 = UserDataType.O365, Helpdesk = UserDataType.Helpdesk, LocalUser = UserDataType.LocalUser,
    }

    public static class UserDataTypeMethods
    {
        public static string GetIcon(this UserDataType type)
        {
            switch (type)
            {
                case UserDataType.OnPremisesAd: return "activedirectory.png";
                case UserDataType.AzureAd: return "azuread16.png";
                case UserDataType.ExchangeOnPremises: return "exchange16.png";
                case UserDataType.O365: return "office365-16.png";
                case UserDataType.Helpdesk: return "helpdesk16.png";
                default: return "user16.png";
            }
        }

        public static string GetDescription(this UserDataType type)
        {
            switch (type)
            {
                case UserDataType.OnPremisesAd: return "Active Directory";
                case UserDataType.AzureAd: return "Entra ID";
                case UserDataType.ExchangeOnPremises: return "Exchange";
                case UserDataType.O365: return "Microsoft 365";
                case UserDataType.Helpdesk: return "Helpdesk";
                default: return "Local user";
            }
        }
    }
}
