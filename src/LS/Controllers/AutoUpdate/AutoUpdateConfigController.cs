using System;
using System.Data;
using System.Linq;
using LS.Enums;

namespace LS.Controllers.AutoUpdate
{
    /// <summary>Reads and writes the auto-update settings: the first tsysAutoUpdateConfig row (the AutoUpdate program reads the
    /// first row; the console makes row 1 when there is none). Each write stamps LastChanged.</summary>
    public static class AutoUpdateConfigController
    {
        public static Models.AutoUpdate.AutoUpdateConfig Get()
        {
            DB.ExecuteNonQuery("INSERT INTO tsysAutoUpdateConfig (AutoUpdateId, AutoUpdateType, LastChanged, Days, AvailableUpdateInstallationTimeFrameStart) " +
                               "SELECT 1, 0, GETDATE(), '0000000', '2000-01-01 00:00:00' FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM tsysAutoUpdateConfig)");
            var row = DB.ExecuteDataset("SELECT AutoUpdateType, AvailableUpdateInstallationTimeFrameStart, Days, PrimaryServer, IsFetcherCheckingForUpdates, " +
                                        "IsAutoUpdateTriggeredByUser, IsAutoUpdateInstalling, LastTimeCheckedForUpdates FROM tsysAutoUpdateConfig ORDER BY AutoUpdateId LIMIT 1").Rows[0];
            return new Models.AutoUpdate.AutoUpdateConfig
            {
                AutoUpdateType = row["AutoUpdateType"] is DBNull ? AutoUpdateType.Off : (AutoUpdateType)Convert.ToInt32(row["AutoUpdateType"]),
                AvailableUpdateInstallationTimeFrameStart = row["AvailableUpdateInstallationTimeFrameStart"] is DateTime start ? start : DateTime.MinValue,
                Days = (row["Days"] as string ?? "").PadRight(7, '0'),
                PrimaryServer = row["PrimaryServer"] as string,
                IsFetcherCheckingForUpdates = Convert.ToBoolean(row["IsFetcherCheckingForUpdates"]),
                IsAutoUpdateTriggeredByUser = Convert.ToBoolean(row["IsAutoUpdateTriggeredByUser"]),
                IsAutoUpdateInstalling = Convert.ToBoolean(row["IsAutoUpdateInstalling"]),
                LastTimeCheckedForUpdates = row["LastTimeCheckedForUpdates"] as DateTime?,
            };
        }

        /// <summary>Sets one setting of the first row (column: a fixed name of the callers, never input).</summary>
        public static void Set(string column, object value)
        {
            Get();
            DB.ExecuteNonQuery("UPDATE tsysAutoUpdateConfig SET " + column + " = @value, LastChanged = GETDATE() WHERE AutoUpdateId = (SELECT MIN(AutoUpdateId) FROM (SELECT AutoUpdateId FROM tsysAutoUpdateConfig) c)",
                DB.NewDBParameter("@value", value));
        }

        /// <summary>"Mon, Fri at 03:00"; "No days selected" when no day is on.</summary>
        public static string Describe(string days, DateTime start)
        {
            var names = Enumerable.Range(0, 7).Select(i => (DayOfWeek)((i + 1) % 7))          // Monday first
                .Where(d => days.Length > (int)d && days[(int)d] == '1').Select(d => d.ToString().Substring(0, 3)).ToList();
            return names.Count == 0 ? Tr.Do("No days selected") : string.Join(", ", names) + " " + Tr.Do("at") + " " + start.ToString("HH:mm");
        }

        /// <summary>The next start of the maintenance hour after now, or null when no day is on.</summary>
        public static DateTime? NextOccurrence(string days, TimeSpan time, DateTime now)
        {
            for (var i = 0; i < 8; i++)
            {
                var candidate = now.Date.AddDays(i) + time;
                if (candidate > now && days.Length > (int)candidate.DayOfWeek && days[(int)candidate.DayOfWeek] == '1') return candidate;
            }
            return null;
        }
    }
}
