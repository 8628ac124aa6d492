using System;
using System.Collections.Generic;

namespace LS.Models.AzureAd
{
    /// <summary>An Entra ID (Azure AD) user as scanned (tblAzureAdUser), with the users that have it as manager and the
    /// groups it is a member of. Multi-valued fields (phones, mail addresses) hold their values joined by commas.</summary>
    public class AzureAdUser
    {
        public string Id;
        public string DisplayName;
        public string UserPrincipalName;
        public List<AzureAdUser> Subordinates = new List<AzureAdUser>();
        // WR-2: the user page's Entra ID tabs (User/Tabs/AzureAd)
        public string AzureId => Id;
        public string GivenName, Surname, Mail, OtherMails, ProxyAddresses, ImAddresses;
        public string StreetAddress, City, PostalCode, State, Country, OfficeLocation;
        public string BusinessPhones, MobilePhone, FaxNumber;
        public DateTime? CreatedDateTime, LastChanged;
        public List<AzureAdGroup> AdGroups = new List<AzureAdGroup>();
    }
}
