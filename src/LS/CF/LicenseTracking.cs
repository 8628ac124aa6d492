using System.Data;

namespace LS.CF
{
    /// <summary>The software licence tracking lists (Software/licenses): the licences kept in tblLicenses, the Windows licences of tblOsLicenses, the SQL Server groups of tblSqlLicenses.</summary>
    public static class LicenseTracking
    {
        public static void LoadSoftwareLicences(ref DataTable licences)
        {
            licences = DB.ExecuteDataset("SELECT LicenseidID, softwareName FROM tblLicenses ORDER BY softwareName");
        }

        public static void LoadWindowsLicences(ref DataTable licences)
        {
            licences = DB.ExecuteDataset("SELECT OSLicenseidID, OS FROM tblOsLicenses ORDER BY OS");
        }

        public static void LoadSQLLicences(ref DataTable licences)
        {
            licences = DB.ExecuteDataset("SELECT LicenseID, Name FROM tblSqlLicenses ORDER BY Name");
        }
    }
}
