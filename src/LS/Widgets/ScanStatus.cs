// The scan status widget (Widgets/ScanStatus.aspx): per scanning server its Windows ("cpu") and IP scans in progress
// and waiting in tsysCurrentScans (Windows: scan type 2 in progress, 1 waiting; IP: type 4 in progress, 3 waiting,
// as the scanning service writes them), and the database's size. The size limit bar and the warnings
// belong to size-limited editions (SQL Express/LocalDB, SQL Compact); the MariaDB database here has no such limit,
// so only the size used is shown.
using System;
using System.Data;
using LS.Enums;

namespace LS.Widgets
{
    public static class ScanStatus
    {
        public static void Load(object sender, EventArgs e, ref bool serverdown, ref long totalsize, ref long used, ref long free, ref long barsize,
            ref string barcolor, ref DataTable dsScanqueue, ref bool assetRecommedation, ref bool showSizeWarning, ref SiteMode siteMode)
        {
            dsScanqueue = DB.ExecuteDataset("SELECT s.Servername AS servername, " +
                                            "(SELECT COUNT(*) FROM tsysCurrentScans c WHERE c.Scanserver = s.Servername AND c.scantype = 2) AS cpuInprocess, " +
                                            "(SELECT COUNT(*) FROM tsysCurrentScans c WHERE c.Scanserver = s.Servername AND c.scantype = 1) AS cpuinqueue, " +
                                            "(SELECT COUNT(*) FROM tsysCurrentScans c WHERE c.Scanserver = s.Servername AND c.scantype = 4) AS IPInprocess, " +
                                            "(SELECT COUNT(*) FROM tsysCurrentScans c WHERE c.Scanserver = s.Servername AND c.scantype = 3) AS IPInqueue " +
                                            "FROM tsysASServers s ORDER BY s.Servername");
            used = Convert.ToInt64(DB.ExecuteScalar("SELECT CEIL(COALESCE(SUM(DATA_LENGTH + INDEX_LENGTH), 0) / 1048576) FROM information_schema.TABLES WHERE TABLE_SCHEMA = DATABASE()"));
            totalsize = 0;
            free = 0;
            barsize = 0;
            showSizeWarning = false;
            assetRecommedation = false;
            siteMode = SiteMode.Default;
        }
    }
}
