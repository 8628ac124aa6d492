// A local account of a scanned computer (tblUsers): the account's domain is the computer's name.
using System.Data;

namespace LS.Models
{
    public class LocalUser
    {
        public int? AssetId;
        public string Name;
        public string Fullname;
        public string Sid;
        public string Status;
        public bool BuildInAdmin;
        public bool? Disabled;
        public bool? Lockout;
        public bool? PasswordChangeable;
        public bool? PasswordExpires;
        public bool? PasswordRequired;
        public DataTable LastComputerLogons = new DataTable();
    }
}
