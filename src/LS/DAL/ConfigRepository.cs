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

        public bool IsMigratingToNetworkDiscovery()
        {
            object value = DB.ExecuteScalar("SELECT MigrateToNetworkDiscovery FROM TsysConfig WHERE Config = @config", DB.NewDBParameter("@config", "LSW"));
            return value != null && value != DBNull.Value;
        }
    }
}
