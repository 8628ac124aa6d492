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
        // the group's schedule runs as the deployment schedules do (DeploymentScheduler.NextExecution)
        var next = row == null || row["StartTime"] is DBNull ? DateTime.MaxValue : PrineMex.Utilities.DeploymentScheduler.NextExecution(new PrineMex.Domain.Deployment.DeploymentPackage
        {
            StartTime = Convert.ToDateTime(row["StartTime"]), ScheduleExecutionMode = row["ExecutionMode"].ToString(), Interval = Convert.ToInt64(row["Interval"]),
            WeekDays = Convert.ToInt32(row["WeekDays"]), MonthDays = Convert.ToInt32(row["MonthDays"]),
        }, now);
        return new LsAgentConfig
        {
            AgentKey = agentKey?.ToString(),
            GroupId = groupId.ToString(),
            Version = version,
            AutoUpdate = row != null && Convert.ToBoolean(row["AutoUpdate"]),
            NextScan = (next == DateTime.MaxValue ? now.AddDays(1) : next).ToUniversalTime(),
        };
    }
}
