using System;
using System.Data;
using LS.DAL;
using LS.Models;

namespace LS.Controllers
{
    public class LocalUserController
    {
        private readonly LocalUserRepository _repository;

        public LocalUserController(LocalUserRepository repository) => _repository = repository;

        /// <summary>The local account <paramref name="username"/> of computer <paramref name="userdomain"/>, or null.</summary>
        public LocalUser GetLocalUser(string userdomain, string username)
        {
            var rows = _repository.GetLocalUser(userdomain, username);
            if (rows.Rows.Count == 0) return null;
            var r = rows.Rows[0];
            bool? Flag(string c) => r[c] is DBNull ? (bool?)null : Convert.ToBoolean(r[c]);
            return new LocalUser
            {
                AssetId = Convert.ToInt32(r["AssetID"]), Name = r["Name"] as string, Fullname = r["Fullname"] as string, Sid = r["SID"] as string,
                Status = r["Status"] as string, BuildInAdmin = Flag("BuildInAdmin") == true, Disabled = Flag("Disabled"), Lockout = Flag("Lockout"),
                PasswordChangeable = Flag("PasswordChangeable"), PasswordExpires = Flag("PasswordExpires"), PasswordRequired = Flag("PasswordRequired"),
            };
        }
    }
}
