// A web console user's permissions as the no-access page names them; a signed-in session as the web users page lists it
// (Application["runningSessions"], by session id: account, name, address, the role's permissions, Windows groups).
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using LS.Enums;

namespace LS.Models
{
    public class WebUser
    {
        public string UserName { get; set; } = "";
        public string UserDomain { get; set; } = "";
        public string Displayname { get; set; } = "";
        public string IP { get; set; } = "";
        /// <summary>The user's agent id (0: not an agent), for the online marks of the agent pickers.</summary>
        public int AgentId { get; set; }
        public List<Permission> WebRoles { get; set; } = new List<Permission>();
        /// <summary>The Windows groups of an integrated (Windows) sign-in; none for a form sign-in.</summary>
        public List<string> WindowsGroups { get; set; } = new List<string>();

        /// <summary>The session entry of a signed-in user.</summary>
        public static WebUser From(User user) => new WebUser
        {
            UserName = user.UserName, UserDomain = user.UserDomain, Displayname = user.Displayname, IP = user.IP, AgentId = user.AgentId,
            WebRoles = user.PermissionIds.Select(id => (Permission)id).ToList(),
        };

        /// <summary>The permission's name in words ("ManageDashboards" → "Manage Dashboards"), for the no-access page.</summary>
        public static string GetPermissionDescription(Permission permission) =>
            Regex.Replace(permission.ToString().Replace('_', ' '), "(?<=[a-z])(?=[A-Z])", " ");
    }
}
