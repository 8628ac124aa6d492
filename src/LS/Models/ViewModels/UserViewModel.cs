// Data of the user page (user.aspx): which sources hold data on the user (Active Directory, helpdesk, a local
// account of a scanned computer, Entra ID, Microsoft 365, Exchange) and the query string its tabs are run with.
using System.Collections.Generic;

namespace LS.Models.ViewModels
{
    public class UserViewModel
    {
        public string Username;
        public string Userdomain;
        public string Upn;
        public string Ou;
        public string Displayname;
        public bool Editing;
        public bool IsEnabled = true;
        public bool HasOnPremisesAdData;
        public bool IsLocalUser;
        public bool HasAzureAdData;
        public bool HasOffice365Data;
        public int HdUserId;
        /// <summary>Exchange mailbox ids and the name of the server each lives on.</summary>
        public Dictionary<int, string> ExchangeUserIdsAndServernames = new Dictionary<int, string>();
        /// <summary>"?username=..&amp;userdomain=..&amp;upn=..[&amp;edit=1]": the query every tab page is executed with.</summary>
        public string TabUrlParameters;

        public int NumberOfSourcesWithData =>
            (HasOnPremisesAdData || IsLocalUser ? 1 : 0) + (HdUserId > 0 ? 1 : 0) + (HasAzureAdData ? 1 : 0) + (HasOffice365Data ? 1 : 0) + ExchangeUserIdsAndServernames.Count;

        public string GetUserDisplayName()
        {
            if (!string.IsNullOrEmpty(Displayname)) return Displayname;
            if (!string.IsNullOrEmpty(Username)) return string.IsNullOrEmpty(Userdomain) ? Username : Userdomain + "\\" + Username;
            return Upn ?? "";
        }
    }
}
