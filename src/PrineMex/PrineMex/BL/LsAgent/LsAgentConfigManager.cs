// An agent's configuration (EchoManager.GetEchoConfig): its group's update switch and scan schedule (tblEchoGroups.ScheduleID, a
// schedule of the deployment schedules page, tsysDeploymentSchedules); an agent whose group has no schedule scans again in a day.
using System;
using System.Data;
using System.Linq;
using PrineMex.Domain.Mac;

namespace PrineMex.BL.LsAgent;

public partial class LsAgentConfigManager : Miletra.Scanning.Mac.ILsAgentConfigManager
{
    public LsAgentConfig CreateConfig(object agentKey, Guid groupId, string version)
    {
        var db = PrineMex.DL.Infrastructure.DB.Instance;
        using var conn = db.NewDbConnection();
        db.OpenConn(conn);
        var row = db.ExecuteDataset(conn, "SELECT g.AutoUpdate, s.StartTime, s.ExecutionMode, s.[Interval], s.WeekDays, s.MonthDays FROM tblEchoGroups g " +
            "LEFT JOIN tsysDeploymentSchedules s ON s.ScheduleID = g.ScheduleID WHERE g.LsAgentGroupID = @Id",
            db.NewDBParameter("@Id", groupId.ToString())).AsEnumerable().FirstOrDefault();
        var now = DateTime.Now;
        DateTime? next = row == null || row["StartTime"] is DBNull ? null
            : NextRun(Convert.ToDateTime(row["StartTime"]), row["ExecutionMode"].ToString(), Convert.ToInt64(row["Interval"]), Convert.ToInt32(row["WeekDays"]), Convert.ToInt32(row["MonthDays"]), now);
        return new LsAgentConfig
        {
            AgentKey = agentKey?.ToString(),
            GroupId = groupId.ToString(),
            Version = version,
            AutoUpdate = row != null && Convert.ToBoolean(row["AutoUpdate"]),
            NextScan = (next ?? now.AddDays(1)).ToUniversalTime(),
        };
    }

    /// <summary>The schedule's first run after now: Once at its start; Interval every Interval ticks from its start; Daily, Weekly
    /// (WeekDays bit n-1 = day n, Sunday 1) and Monthly (MonthDays bit n-1 = day n of the month) at its start's time of day.</summary>
    public static DateTime? NextRun(DateTime start, string mode, long interval, int weekDays, int monthDays, DateTime now)
    {
        switch (mode)
        {
            case "Once":
                return start > now ? start : null;
            case "Interval":
                if (start > now) return start;
                if (interval <= 0) return null;
                return start.AddTicks(((now - start).Ticks / interval + 1) * interval);
        }
        var from = start > now ? start.Date : now.Date;
        for (var day = 0; day <= 62; day++)
        {
            var run = from.AddDays(day) + start.TimeOfDay;
            if (run <= now || run < start) continue;
            if (mode == "Daily" || mode == "Weekly" && (weekDays & 1 << (int)run.DayOfWeek) != 0 || mode == "Monthly" && (monthDays & 1 << (run.Day - 1)) != 0)
                return run;
        }
        return null;
    }
}
