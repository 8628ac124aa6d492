// An Active Directory user as scanned into tblADusers, with the groups it is a member of and the computers it logged on to.
using System;
using System.Collections.Generic;
using System.Data;

namespace LS.Models.ActiveDirectory
{
    public class AdUser
    {
        /// <summary>The user's directory object id (tblADusers.ADObjectId); 0 when the user is not in the directory data.</summary>
        public int AdUserId;
        public string Username;
        public string Userdomain;
        public string DisplayName;
        public string Email;
        public string Upn;
        public string Ou;
        public string FirstName;
        public string LastName;
        public string Initials;
        public string Name;
        public string Description;
        public string HomeDirectory;
        public string LogonScript;
        public string ProfilePath;
        public string ObjectSid;
        /// <summary>The picture stored in the directory (thumbnailPhoto), if any.</summary>
        public string Picture;
        public DateTime? WhenCreated;
        public DateTime? WhenChanged;
        /// <summary>When the user was last scanned.</summary>
        public DateTime? LastChanged;
        public List<string> WebPages = new List<string>();
        public List<AdGroup> AdGroups = new List<AdGroup>();
        public DataTable LastComputerLogons = new DataTable();
    }
}
