// The user of the current session. Session["Webuser"] holds it once the login page has signed the user in
// (CustomAuth). The built-in admin (domain "..", name "Unauthenticated") holds every permission; other users get
// the permissions of their role (htblusers.roleid -> tsysRolePermissions). Without a signed-in user, Current() is
// an anonymous user without permissions.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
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
        /// <summary>The session's token the configuration tables (ConfigTable.js) send back with their edits.</summary>
        public string ConfigTableSecret { get; } = Guid.NewGuid().ToString("N");
        public bool CustomAuth { get; private set; }
        /// <summary>A helpdesk agent whose agent account is switched off (htblagents.active).</summary>
        public bool Inactive { get; private set; }
        public bool DarkMode { get; private set; }
        public Language Lang { get; private set; } = Language.English;
        public string DateFormat { get; private set; } = "yyyy-MM-dd";
        public string ShortDateTimeFormat => DateFormat + " HH:mm";
        /// <summary>The address the user's browser connects from.</summary>
        public string IP => HttpContext.Current?.Request.UserHostAddress ?? "";
        /// <summary>The calendar's view (1 day, 2 week, 3 month, 4 list) and the agents, teams and event types it filters.</summary>
        public int CalendarView { get; set; } = 2;
        public Models.Helpdesk.CalendarSettings CalendarSettings { get; } = new Models.Helpdesk.CalendarSettings();
        /// <summary>The user's name as the helpdesk shows it (htblusers.name), else the account name.</summary>
        public string Displayname => DB.ExecuteScalar("SELECT name FROM htblusers WHERE userid = @id", DB.NewDBParameter("@id", UserId)) is string n && n != "" ? n : UserName;
        public string DateTimeFormat => DateFormat + " HH:mm:ss";
        /// <summary>The user's date format as jQuery UI's datepicker writes it (yy = four-digit year, mm = month, dd = day).</summary>
        public string JDateFormat => DateFormat.Replace("yyyy", "yy").Replace("MM", "mm");
        /// <summary>The user's date format as moment.js writes it.</summary>
        public string GetJMoment(DateTimeFormats format = DateTimeFormats.Date)
        {
            var date = DateFormat.Replace("yyyy", "YYYY").Replace("dd", "DD");
            switch (format)
            {
                case DateTimeFormats.DateTime: return date + " HH:mm:ss";
                case DateTimeFormats.DateTimeHoursMinutes: return date + " HH:mm";
                case DateTimeFormats.Time: return "HH:mm:ss";
                default: return date;
            }
        }
        public int PageId => UserId;
        public int Id => UserId;
        /// <summary>First day of the week for the date pickers (0 = Sunday), as the server's culture has it.</summary>
        public int Firstdayofweek { get; private set; } = (int)System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek;
        /// <summary>Time format of the user's clock displays.</summary>
        public string TimeFormat => "HH:mm:ss";
        /// <summary>The date formats a user can choose (usersettings.aspx), by number.</summary>
        public Dictionary<int, string> AcceptedDateFormats { get; } = AcceptedFormats;
        public static readonly Dictionary<int, string> AcceptedFormats = new Dictionary<int, string>
        {
            [1] = "yyyy-MM-dd", [2] = "dd-MM-yyyy", [3] = "MM-dd-yyyy", [4] = "dd/MM/yyyy", [5] = "MM/dd/yyyy", [6] = "dd.MM.yyyy", [7] = "yyyy/MM/dd",
        };
        /// <summary>Order of the helpdesk ticket lists: column number followed by 0 (ascending) or 1 (descending).</summary>
        public string TicketsSort { get; private set; } = "10";
        /// <summary>Notes and history shown oldest first.</summary>
        public bool SortAscending { get; private set; }
        /// <summary>Helpdesk mail is not sent as coming from this user.</summary>
        public bool NoMailAsUser { get; private set; }

        /// <summary>Saves the user's general settings (htblusers) and takes them over in this session.</summary>
        public void SaveSettings(string dateFormat, Language language, int firstDayOfWeek, bool sortAscending, string ticketsSort)
        {
            DB.ExecuteNonQuery("UPDATE htblusers SET dateformat = @dateformat, language = @language, firstdayofweek = @firstday, sortascending = @asc, ticketssort = @sort WHERE userid = @userId",
                DB.NewDBParameter("@dateformat", dateFormat), DB.NewDBParameter("@language", (int)language), DB.NewDBParameter("@firstday", firstDayOfWeek),
                DB.NewDBParameter("@asc", sortAscending), DB.NewDBParameter("@sort", ticketsSort), DB.NewDBParameter("@userId", UserId));
            DateFormat = dateFormat; Lang = language; Firstdayofweek = firstDayOfWeek; SortAscending = sortAscending; TicketsSort = ticketsSort;
        }

        /// <summary>Saves the user's dark mode and mail-as-user choice (htblusers).</summary>
        public void SaveOptions(bool darkMode, bool noMailAsUser)
        {
            DB.ExecuteNonQuery("UPDATE htblusers SET darkmode = @dark, nomailasuser = @nomail WHERE userid = @userId",
                DB.NewDBParameter("@dark", darkMode), DB.NewDBParameter("@nomail", noMailAsUser), DB.NewDBParameter("@userId", UserId));
            DarkMode = darkMode; NoMailAsUser = noMailAsUser;
        }
        public string AssetState { get; private set; } = "";
        public Models.LoginPopup LoginPopup { get; set; }
        public Dictionary<string, object> SessionObjects { get; } = new Dictionary<string, object>();
        /// <summary>The user's open helpdesk ticket tabs (filter id → its row: title, filterid); lock TabsLock around use.</summary>
        public Dictionary<int, DataRow> Tabs { get; set; } = new Dictionary<int, DataRow>();
        public readonly object TabsLock = new object();
        /// <summary>The user's helpdesk notifications and the ticket count of each open filter tab.</summary>
        public Models.Helpdesk.HelpdeskCache Cache { get; } = new Models.Helpdesk.HelpdeskCache();

        public bool IsBuiltInAdmin => UserDomain == BuiltInAdminDomain && UserName == BuiltInAdminName;

        public static User Current()
        {
            var session = HttpContext.Current?.Session;
            return session?["Webuser"] as User ?? new User();
        }

        /// <summary>WR-14: during the first run the wizard's visitor is the built-in admin: a session without a user gets it.</summary>
        public static void Create()
        {
            var session = HttpContext.Current?.Session;
            if (session != null && !(session["Webuser"] is User))
            {
                var admin = Load(BuiltInAdminDomain, BuiltInAdminName);
                if (admin != null) session["Webuser"] = admin;
            }
        }

        /// <summary>Loads the user (domain, name) from htblusers with its role's permissions; null when unknown.</summary>
        public static User Load(string domain, string name)
        {
            var rows = DB.ExecuteDataset("SELECT userid, username, userdomain, darkmode, language, dateformat, firstdayofweek, sortascending, ticketssort, nomailasuser FROM htblusers WHERE userdomain = @domain AND username = @name",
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
                Firstdayofweek = r["firstdayofweek"] is DBNull ? (int)System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek : Convert.ToInt32(r["firstdayofweek"]),
                SortAscending = Convert.ToBoolean(r["sortascending"]),
                TicketsSort = r["ticketssort"] as string ?? "10",
                NoMailAsUser = Convert.ToBoolean(r["nomailasuser"]),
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
            // draft id of the session's new ticket (helpdesk/NewTicket.aspx?tid=), read by the menus
            user.SessionObjects["newticket"] = new Random().Next(1, int.MaxValue);
            return user;
        }

        /// <summary>The permissions of the user's role (the built-in admin holds every one without a list).</summary>
        internal IEnumerable<int> PermissionIds => _permissions;

        public bool IsInRole(Permission permission) => IsBuiltInAdmin || _permissions.Contains((int)permission);

        // WR-15
        /// <summary>Whether the user may see the assets of asset group <paramref name="group"/> (a report page showing a group):
        /// groups carry no access list of their own, so a user who may view assets may view every group.</summary>
        public bool HasGroup(string group) => IsInRole(Permission.ViewAssets);

        public bool IsAgent() => _isAgent;

        /// <summary>The permissions the user's role grants.</summary>
        public List<Permission> WebRoles => _permissions.Select(id => (Permission)id).ToList();

        /// <summary>Windows groups mapped to web roles through which the user signed in; a form sign-in has none.</summary>
        public List<string> MappedWindowsGroups { get; } = new List<string>();

        /// <summary>The user's id as a helpdesk agent (agents are kept by user id); 0 for a user who is no agent.</summary>
        public int AgentId => _isAgent ? UserId : 0;

        /// <summary>The login popup has been shown (MainMaster/LoginPopup.aspx): it is not shown again.</summary>
        public void UpdateLoginPopup() => LoginPopup = null;

        // WR-2b
        /// <summary>A scan time as the user reads it: cloud scans store UTC, shown in this server's local time; a time that is already
        /// local stays as it is.</summary>
        public DateTime ScanDateLocal(DateTime scanDate) =>
            scanDate.Kind == DateTimeKind.Local ? scanDate : DateTime.SpecifyKind(scanDate, DateTimeKind.Utc).ToLocalTime();

        /// <summary>Sends a user without the permission to the no-access page.</summary>
        public void CheckRoleRedirect(Permission permission)
        {
            if (!IsInRole(permission))
                HttpContext.Current.Response.Redirect(General.PathPrefix() + "noaccess.aspx?permission=" + HttpUtility.UrlEncode(permission.ToString()));
        }

        // WR-5
        /// <summary>Sends a user who is no helpdesk agent to the no-access page (the helpdesk widgets are for agents).</summary>
        public void CheckAgentRedirect()
        {
            if (!IsAgent())
                HttpContext.Current.Response.Redirect(General.PathPrefix() + "noaccess.aspx?failed=1&permissions=Agent%20Permissions");
        }

        /// <summary>Sends a request without a signed-in user to the login page.</summary>
        public void CheckUserWebsiteAccess()
        {
            if (UserId == 0)
                General.RedirectToLogin();
        }
    }
}
