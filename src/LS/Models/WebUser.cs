// A web console user's permissions as the no-access page names them.
using System.Text.RegularExpressions;
using LS.Enums;

namespace LS.Models
{
    public class WebUser
    {
        /// <summary>The permission's name in words ("ManageDashboards" → "Manage Dashboards"), for the no-access page.</summary>
        public static string GetPermissionDescription(Permission permission) =>
            Regex.Replace(permission.ToString().Replace('_', ' '), "(?<=[a-z])(?=[A-Z])", " ");
    }
}
