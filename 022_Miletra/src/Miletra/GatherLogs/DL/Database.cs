#region Using Directives

using System.Collections.Generic;
using System.Data;
using Miletra.SqlServer;
using System.Linq;

using Miletra.GatherLogs.Util;

#endregion Using Directives

namespace Miletra.GatherLogs.DL
{
    internal class Database
    {
        private readonly string _connectionString;

        private readonly Dictionary<string, List<string>> _fieldsToRemove = new Dictionary<string, List<string>> {
            {"siteconfiguration", new List<string>{"smtppassword", "defaultscheduler", "timeout", "executeontimeout", "cleanuptimeout", "smtpreplyadress", "smartresolve", "nmapbindip"}},
            {"autoupdateinfo", new List<string>{"clientconfiguration", "operationclient", "centerclient", "scannerclient", "currentbehavior", "lastupdate"}},
            {"autoupdatelog_view", new List<string>{"clientconfiguration", "step1", "step2", "step3", "step4"}},
            {"actionengine", new List<string>()},
            {"websiteconfiguration", new List<string>()},
            {"serviceconfiguration", new List<string>()}
        };

        internal Database(string connectionString)
        {
            _connectionString = connectionString;
        }

        private static Print Printer = new Print();

        internal DataTable GetTableSizes()
        {
            return ExecuteQuery("EXEC dbo.ProcedureUsageInformation", 0);
        }

        internal Dictionary<string, DataTable> GetConfigInfo()
        {
            var result = new Dictionary<string, DataTable>();
            foreach (var entry in _fieldsToRemove)
            {
                if (!TableExists(entry.Key))
                {
                    Printer.Warning("Table " + entry.Key + " could not be found, skipping.");
                }
                else
                {
                    var table = ExecuteQuery("SELECT * FROM " + entry.Key, 0);
                    foreach (var column in entry.Value.Where(column => table.Columns.Contains(column)))
                    {
                        table.Columns.Remove(column);
                    }
                    result.Add(entry.Key, table);
                }
            }

            return result;
        }

        internal string GetLicenseKey()
        {
            var dataTable = ExecuteQuery("SELECT licensekey FROM SiteConfiguration", 0);
            if (dataTable.Rows.Count <= 0) return null;

            return dataTable.Rows[0][0].ToString();
        }

        internal int GetLicensedAssets()
        {
            var dataTable = ExecuteQuery("select licenseavailable - (select count(*) from tsysassetForest) as availablelicense from SiteConfiguration", 0);
            if (dataTable.Rows.Count <= 0) return -1;

            return Utils.FixDbNull<int>(dataTable.Rows[0][0]);
        }

        private bool TableExists(string tableName)
        {
            return Utils.FixDbNull<int>(ExecuteQuery($"SELECT CASE WHEN OBJECT_ID('{tableName}') IS NULL THEN 0 ELSE 1 END;", 0).Rows[0][0]) == 1;
        }

        internal Dictionary<string, DataTable> GetAutoUpdateInfo()
        {
            var result = new Dictionary<string, DataTable>();

            if (!TableExists("AutoUpdateInfo"))
            {
                Printer.Warning("Table AutoUpdateInfo could not be found, skipping.");
            }
            else
            {
                result.Add("AutoUpdateInfo", ExecuteQuery("SELECT * FROM AutoUpdateInfo", 0));
            }

            if (!TableExists("AutoUpdateLog_view"))
            {
                Printer.Warning("View AutoUpdateLog_view could not be found, skipping.");
            }
            else
            {
                result.Add("AutoUpdateLog_view", ExecuteQuery(string.Format("SELECT TOP {0} * FROM {1}", 100, "AutoUpdateLog_view"), 0));
            }

            if (!TableExists("AutoUpdateSettings"))
            {
                Printer.Warning("Table AutoUpdateSettings could not be found, skipping.");
            }
            else
            {
                result.Add("AutoUpdateSettings", ExecuteQuery("SELECT * FROM AutoUpdateSettings", 0));
            }

            var versionsExist = TableExists("AutoUpdateVersions");
            var serversExist = TableExists("AutoUpdateServers");
            if (!versionsExist)
            {
                Printer.Warning("Table AutoUpdateVersions could not be found, skipping.");
            }
            if (!serversExist)
            {
                Printer.Warning("Table AutoUpdateServers could not be found, skipping.");
            }
            if (versionsExist && serversExist)
            {
                result.Add("AutoUpdateServerVersions", ExecuteQuery("SELECT * FROM AutoUpdateServers, AutoUpdateVersions", 0));
            }

            return result;
        }

        private DataTable ExecuteQuery(string query, int rowsToFill)
        {
            using (var connection = SqlServerDb.CreateConnection(_connectionString))
            {
                using (var adapter = SqlServerDb.Factory.CreateDataAdapter())
                {
                    var dataSet = new DataTable();
                    adapter.SelectCommand = connection.CreateCommand();
                    adapter.SelectCommand.CommandText = TSql.ToMariaDb(query);

                    if (rowsToFill > 0)
                    {
                        adapter.Fill(0, rowsToFill, dataSet);
                    }
                    else
                    {
                        adapter.Fill(dataSet);
                    }
                    return dataSet;
                }
            }
        }
    }
}
