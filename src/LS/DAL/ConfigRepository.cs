// Reads the installation's configuration row (TsysConfig): whether the first-run wizard is still open.
using System;

namespace LS.DAL
{
    public class ConfigRepository
    {
        public bool IsFirstRun()
        {
            object value = DB.ExecuteScalar("SELECT Firstrun FROM TsysConfig WHERE Config = @config", DB.NewDBParameter("@config", "LSW"));
            return value != null && value != DBNull.Value && Convert.ToBoolean(value);
        }

        /// <summary>The installation row's values of the columns named (WR-13: the relay page asks none); a name the row lacks is left out.</summary>
        public System.Collections.Generic.Dictionary<string, object> GetConfig(string[] columns)
        {
            var values = new System.Collections.Generic.Dictionary<string, object>();
            if (columns.Length == 0) return values;
            var row = DB.ExecuteDataset("SELECT * FROM TsysConfig WHERE Config = @config", DB.NewDBParameter("@config", "LSW"));
            if (row.Rows.Count == 0) return values;
            foreach (var column in columns)
                if (row.Columns.Contains(column)) values[column] = row.Rows[0][column];
            return values;
        }

        public bool IsMigratingToNetworkDiscovery()
        {
            object value = DB.ExecuteScalar("SELECT MigrateToNetworkDiscovery FROM TsysConfig WHERE Config = @config", DB.NewDBParameter("@config", "LSW"));
            return value != null && value != DBNull.Value;
        }
    }
}
