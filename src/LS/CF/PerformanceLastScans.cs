// A performance target's last scan per scanning server (Scanning/PerformanceScanning/PerformanceLastScans.aspx?id=).
using System.Collections.Generic;
using System.Web;
using LS.DAL;
using LS.Models.PerformanceCounters;

namespace LS.CF
{
    public static class PerformanceLastScans
    {
        public static void Load(ref List<PerformanceTargetScan> scans)
        {
            User.Current().CheckRoleRedirect(Enums.Permission.RoleScanning);
            if (int.TryParse(HttpContext.Current.Request["id"], out var id))
                scans = new PerformanceTargetRepository().GetPerformanceTargetScans(id);
        }
    }
}
