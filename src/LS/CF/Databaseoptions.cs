using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using Newtonsoft.Json;

namespace LS.CF
{
    /// <summary>The database options (configuration/DatabaseOptions/Options.aspx), which the database server page calls:
    /// action=getsizes lists the database's tables with their rows and sizes in KB (as sp_spaceused reports them per table);
    /// action=shrinkLog (posted shrink=true|false) stores the log shrink switch (tsysconfig.DoNotShrinkLogFiles, kept inverted).</summary>
    public static class Databaseoptions
    {
        public static void Load(ref DataTable dsTableSpace, ref Dictionary<string, long> size)
        {
            var request = HttpContext.Current.Request;
            switch (request["action"])
            {
                case "getsizes":
                    dsTableSpace = DB.ExecuteDataset(
                        "SELECT TABLE_NAME AS `Table Name`, IFNULL(TABLE_ROWS, 0) AS `Total Rows`, " +
                        "CAST((DATA_LENGTH + INDEX_LENGTH + DATA_FREE) / 1024 AS SIGNED) AS `Reserved KB`, CAST(DATA_LENGTH / 1024 AS SIGNED) AS `Data Size`, " +
                        "CAST(INDEX_LENGTH / 1024 AS SIGNED) AS `Index Size`, CAST(DATA_FREE / 1024 AS SIGNED) AS `Unused Size` " +
                        "FROM information_schema.TABLES WHERE TABLE_SCHEMA = DATABASE() AND TABLE_TYPE = 'BASE TABLE' ORDER BY DATA_LENGTH + INDEX_LENGTH DESC, TABLE_NAME");
                    size = new Dictionary<string, long>();
                    foreach (DataRow row in dsTableSpace.Rows) size[row["Table Name"].ToString()] = Convert.ToInt64(row["Total Rows"]);
                    break;
                case "shrinkLog":
                    if (request.HttpMethod != "POST") return;
                    var response = HttpContext.Current.Response;
                    response.Clear();
                    if (!bool.TryParse(request.Form["shrink"], out var shrink))
                        response.Write(JsonConvert.SerializeObject(new { Error = true, Emsg = "No choice was sent." }));
                    else
                    {
                        DB.ExecuteNonQuery("UPDATE tsysconfig SET DoNotShrinkLogFiles = @no", DB.NewDBParameter("@no", !shrink));
                        response.Write(JsonConvert.SerializeObject(new { Error = false }));
                    }
                    response.End();
                    break;
            }
        }
    }
}
