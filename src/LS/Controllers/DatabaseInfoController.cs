// The database the console runs on: its server and name, and its size (as the scan status widget measures it). The MariaDB
// database here has no size limit, so Totalsize stays 0 and only the size used is shown.
using System;
using LS.Models;

namespace LS.Controllers
{
    public class DatabaseInfoController
    {
        /// <summary>The database instance: server host and database name.</summary>
        public string GetDatabaseServerName() => Convert.ToString(DB.ExecuteScalar("SELECT CONCAT_WS(CHAR(92), @@hostname, DATABASE())"));

        /// <summary>The size used; cached: read from the 30-second cache of the database's size.</summary>
        public DatabaseSizeInfo GetDatabaseSizeInfo(bool cached)
        {
            const string sql = "SELECT CEIL(COALESCE(SUM(DATA_LENGTH + INDEX_LENGTH), 0) / 1048576) AS used FROM information_schema.TABLES WHERE TABLE_SCHEMA = DATABASE()";
            var used = cached ? DB.GetDataFromCache(false, 30, "DatabaseSizeUsed", sql).Rows[0]["used"] : DB.ExecuteScalar(sql);
            return new DatabaseSizeInfo { Used = Convert.ToInt64(used) };
        }
    }
}
