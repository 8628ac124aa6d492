// The user of the current session. Session["Webuser"] holds it once the login page has signed the user in
// (CustomAuth). The built-in admin (domain "..", name "Unauthenticated") holds every permission; other users get
// the permissions of their role (htblusers.roleid -> tsysRolePermissions). Without a signed-in user, Current() is
// an anonymous user without permissions.
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using LS.Enums;

namespace LS
{
    public class User
    {
        public const string BuiltInAdminDomain = "..";
        public const string BuiltInAdminName = "Unauthenticated";

        private HashSet<int> _permissions = new HashSet<int>();
        private bool _isAgent;

        public int UserId { get; private set; }
        public string UserName { get; private set; } = "";
        public string UserDomain { get; private set; } = "";
        public bool CustomAuth { get; private set; }
        /// <summary>A helpdesk agent whose agent account is switched off (htblagents.active).</summary>
        public bool Inactive { get; private set; }
        public bool DarkMode { get; private set; }
        public Language Lang { get; private set; } = Language.English;
        public string DateFormat { get; private set; } = "yyyy-MM-dd";
        public string DateTimeFormat => DateFormat + " HH:mm:ss";
        public int PageId => UserId;
        public string AssetState { get; private set; } = "";
        public LoginPopup LoginPopup { get; set; }
        public Dictionary<string, object> SessionObjects { get; } = new Dictionary<string, object>();

        public bool IsBuiltInAdmin => UserDomain == BuiltInAdminDomain && UserName == BuiltInAdminName;

        public static User Current()
        {
            var session = HttpContext.Current?.Session;
            return session?["Webuser"] as User ?? new User();
        }

        /// <summary>Loads the user (domain, name) from htblusers with its role's permissions; null when unknown.</summary>
        public static User Load(string domain, string name)
        {
            var rows = DB.ExecuteDataset("SELECT userid, username, userdomain, darkmode, language, dateformat FROM htblusers WHERE userdomain = @domain AND username = @name",
                DB.NewDBParameter("@domain", domain), DB.NewDBParameter("@name", name)).Rows;
            if (rows.Count == 0) return null;
            var r = rows[0];
            var user = new User
            {
                UserId = Convert.ToInt32(r["userid"]),
                UserName = (string)r["username"],
                UserDomain = (string)r["userdomain"],
                DarkMode = Convert.ToBoolean(r["darkmode"]),
                Lang = (Language)Convert.ToInt32(r["language"]),
                DateFormat = r["dateformat"] as string ?? "yyyy-MM-dd",
                CustomAuth = true,
            };
            foreach (DataRow p in DB.ExecuteDataset("SELECT tsysrolepermissions.permissionid FROM tsysrolepermissions JOIN htblusers ON htblusers.roleid = tsysrolepermissions.roleid WHERE htblusers.userid = @userId",
                         DB.NewDBParameter("@userId", user.UserId)).Rows)
                user._permissions.Add(Convert.ToInt32(p[0]));
            var agent = DB.ExecuteDataset("SELECT active FROM htblagents WHERE userid = @userId", DB.NewDBParameter("@userId", user.UserId)).Rows;
            user._isAgent = agent.Count > 0;
            user.Inactive = agent.Count > 0 && !Convert.ToBoolean(agent[0]["active"]);
            user.AssetState = Convert.ToString(DB.ExecuteScalar("SELECT assetstate FROM tsysconfig"));
            user.SessionObjects["assetcount"] = Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tblAssets"));
            return user;
        }

        public bool IsInRole(Permission permission) => IsBuiltInAdmin || _permissions.Contains((int)permission);

        public bool IsAgent() => _isAgent;

        /// <summary>Sends a user without the permission to the no-access page.</summary>
        public void CheckRoleRedirect(Permission permission)
        {
            if (!IsInRole(permission))
                HttpContext.Current.Response.Redirect(General.PathPrefix() + "noaccess.aspx");
        }

        /// <summary>Sends a request without a signed-in user to the login page.</summary>
        public void CheckUserWebsiteAccess()
        {
            if (UserId == 0)
                General.RedirectToLogin();
        }
    }
}
