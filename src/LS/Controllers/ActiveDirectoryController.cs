// The user page's Active Directory tabs: a scanned user (by domain + username, email or UPN) and its address, phones,
// organization, account state and extension attributes.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LS.DAL;
using LS.Enums;
using LS.Models.ActiveDirectory;

namespace LS.Controllers
{
    public class ActiveDirectoryController
    {
        private readonly ActiveDirectoryRepository _repository;

        public ActiveDirectoryController(ActiveDirectoryRepository repository) => _repository = repository;

        private DataRow Row(string userdomain, string username, string email, string upn)
        {
            var rows = _repository.GetAdUser(userdomain, username, email, upn);
            return rows.Rows.Count == 0 ? null : rows.Rows[0];
        }

        private static string S(DataRow r, string column) => r[column] is DBNull ? null : r[column].ToString();
        private static DateTime? D(DataRow r, string column) => r[column] is DBNull ? (DateTime?)null : Convert.ToDateTime(r[column]);

        public AdUser GetAdUser(string userdomain, string username, string email, string upn)
        {
            var r = Row(userdomain, username, email, upn);
            if (r == null) return null;
            var user = new AdUser
            {
                AdUserId = r["ADObjectId"] is DBNull ? 0 : Convert.ToInt32(r["ADObjectId"]),
                Username = S(r, "Username"), Userdomain = S(r, "Userdomain"), DisplayName = S(r, "Displayname"), Email = S(r, "Email"), Upn = S(r, "UPN"),
                Ou = S(r, "OU"), FirstName = S(r, "Firstname"), LastName = S(r, "Lastname"), Initials = S(r, "Initials"), Name = S(r, "Name"),
                Description = S(r, "Description"), HomeDirectory = S(r, "Homedirectory"), LogonScript = S(r, "Logonscript"), ProfilePath = S(r, "Profilepath"),
                ObjectSid = S(r, "ObjectSid"), WhenCreated = D(r, "WhenCreated"), WhenChanged = D(r, "WhenChanged"), LastChanged = D(r, "LastChanged"),
            };
            foreach (DataRow p in _repository.GetProperties(user.Userdomain, user.Username, null, null, (int)AdPropertyType.wWWHomePage, (int)AdPropertyType.wWWHomePage).Rows)
                user.WebPages.Add(p["Value"].ToString());
            if (user.AdUserId > 0)
                foreach (DataRow g in _repository.GetGroups(user.AdUserId).Rows)
                    user.AdGroups.Add(new AdGroup { AdObjectId = Convert.ToInt32(g["ADObjectID"]), Name = S(g, "Name"), Description = S(g, "Description"), Type = S(g, "GroupType") });
            user.LastComputerLogons = _repository.GetLastComputerLogons(user.Userdomain, user.Username);
            return user;
        }

        public AdUserAddress GetAdUserAddress(string userdomain, string username, string email, string upn)
        {
            var r = Row(userdomain, username, email, upn);
            return r == null ? null : new AdUserAddress
            {
                Street = S(r, "Street"), PostOfficeBox = S(r, "PostOfficeBox"), City = S(r, "City"), Zip = S(r, "Zip"), State = S(r, "State"),
                Country = S(r, "Country"), CountryCode = S(r, "CountryCode"),
                PostalAddress = new List<string>((S(r, "PostalAddress") ?? "").Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries)),
            };
        }

        public AdUserOrganization GetAdUserOrganization(string userdomain, string username, string email, string upn)
        {
            var r = Row(userdomain, username, email, upn);
            if (r == null) return null;
            var org = new AdUserOrganization
            {
                Company = S(r, "Company"), Department = S(r, "Department"), Division = S(r, "Division"), Title = S(r, "Title"), Office = S(r, "Office"),
                EmployeeId = S(r, "EmployeeId"), EmployeeNumber = S(r, "EmployeeNumber"), EmployeeType = S(r, "EmployeeType"),
            };
            if (!(r["ManagerADObjectId"] is DBNull))
            {
                var m = _repository.GetManager(r["ManagerADObjectId"]);
                if (m.Rows.Count > 0)
                {
                    org.ManagerUsername = S(m.Rows[0], "Username");
                    org.ManagerUserdomain = S(m.Rows[0], "Userdomain");
                    org.ManagerDisplayname = S(m.Rows[0], "Displayname");
                }
            }
            return org;
        }

        public AdUserAudit GetAdUserAudit(string userdomain, string username, string email, string upn)
        {
            var r = Row(userdomain, username, email, upn);
            bool B(string c) => !(r[c] is DBNull) && Convert.ToBoolean(r[c]);
            bool? N(string c) => r[c] is DBNull ? (bool?)null : Convert.ToBoolean(r[c]);
            return r == null ? null : new AdUserAudit
            {
                IsEnabled = B("Enabled"), ExpirationDate = D(r, "AccountExpires"), LockoutDate = D(r, "LockoutTime"), LastLogon = D(r, "LastLogon"),
                PasswordLastSet = D(r, "PwdLastSet"), PasswordExpirationDate = D(r, "PwdExpires"), PasswordChangeableDate = D(r, "PwdChangeable"),
                PasswordNeverExpires = N("PwdNeverExpires"), PasswordRequired = N("PwdRequired"), UserCannotChangePassword = N("CannotChangePwd"),
            };
        }

        /// <summary>The users that have this user as manager (Username, Userdomain, Displayname); none when the user is not in the directory data.</summary>
        public DataTable GetSubordinates(string userdomain, string username, string email, string upn)
        {
            var r = Row(userdomain, username, email, upn);
            return r == null || r["ADObjectId"] is DBNull ? new DataTable() : _repository.GetSubordinates(Convert.ToInt32(r["ADObjectId"]));
        }

        /// <summary>The user's extension attributes (extensionAttribute1..15) that hold a value.</summary>
        public List<AdProperty> GetExtensionAttributes(string userdomain, string username, string email, string upn) =>
            Properties(userdomain, username, email, upn, AdPropertyType.extensionAttribute1, AdPropertyType.extensionAttribute15);

        /// <summary>The user's other phone numbers (the values beyond the first of each phone attribute).</summary>
        public List<AdProperty> GetPhonesList(string userdomain, string username, string email, string upn) =>
            Properties(userdomain, username, email, upn, AdPropertyType.telephoneNumber, AdPropertyType.otherPager);

        /// <summary>The user's main phone numbers and notes: one row with Telephone, Homephone, Mobile, IpPhone, Fax, Pager and Info.</summary>
        public DataTable GetPhoneUserData(string userdomain, string username, string email, string upn)
        {
            var rows = _repository.GetAdUser(userdomain, username, email, upn);
            var phones = new DataTable();
            foreach (var c in new[] { "Telephone", "Homephone", "Mobile", "IpPhone", "Fax", "Pager", "Info" }) phones.Columns.Add(c, typeof(string));
            foreach (DataRow r in rows.Rows)
                phones.Rows.Add(S(r, "Telephone"), S(r, "Homephone"), S(r, "Mobile"), S(r, "IpPhone"), S(r, "Fax"), S(r, "Pager"), S(r, "Info"));
            return phones;
        }

        private List<AdProperty> Properties(string userdomain, string username, string email, string upn, AdPropertyType from, AdPropertyType to)
        {
            var list = new List<AdProperty>();
            foreach (DataRow p in _repository.GetProperties(userdomain, username, email, upn, (int)from, (int)to).Rows)
                list.Add(new AdProperty { TypeId = Convert.ToInt32(p["TypeId"]), Value = p["Value"].ToString() });
            return list;
        }

        /// <summary>The Active Directory groups the asset's computer account is a direct member of (none when it has no account).</summary>
        public List<AdGroup> GetAssetAdGroups(int assetId)
        {
            var groups = new List<AdGroup>();
            var adObjectId = _repository.GetAssetAdObjectId(assetId);
            if (adObjectId == null || adObjectId is DBNull) return groups;
            foreach (DataRow g in _repository.GetGroups(Convert.ToInt32(adObjectId)).Rows)
                groups.Add(new AdGroup { AdObjectId = Convert.ToInt32(g["ADObjectID"]), Name = S(g, "Name"), Description = S(g, "Description"), Type = S(g, "GroupType") });
            return groups;
        }

        /// <summary>The BitLocker recovery keys of the asset's computer account.</summary>
        public List<BitLockerRecoveryKey> GetBitLockerRecoveryKeys(int assetId)
        {
            var keys = new List<BitLockerRecoveryKey>();
            foreach (DataRow r in _repository.GetBitLockerRecoveryKeys(assetId).Rows) keys.Add(new BitLockerRecoveryKey { RecoveryKey = S(r, "RecoveryKey") });
            return keys;
        }

        /// <summary>When the Active Directory scan last read the asset's computer account; null when it never did.</summary>
        public DateTime? GetLastScan(int assetId)
        {
            var last = _repository.GetLastScan(assetId);
            return last == null || last is DBNull ? (DateTime?)null : Convert.ToDateTime(last);
        }

        /// <summary>The domains the asset actions' user picker offers (domain select of AssetActions.aspx?action=selectuser).</summary>
        public List<string> GetAllUserdomains() => _repository.GetAllUserdomains().Rows.Cast<DataRow>().Select(r => r["Userdomain"].ToString()).ToList();
    }
}
