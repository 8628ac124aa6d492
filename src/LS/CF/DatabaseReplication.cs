using System.Data;

namespace LS.CF
{
    /// <summary>The replication page's lists (configuration/DatabaseReplication/Default.aspx): the remote databases
    /// (tsysRemoteDatabases, the address as "IP/DNS") and the time schedules they name (tsysDeploymentSchedules), which the page
    /// matches to each row by ScheduleID.</summary>
    public static class DatabaseReplication
    {
        public static void Load(ref DataTable RemoteServers, ref DataTable Schedules)
        {
            RemoteServers = DatabaseReplicationActions.RemoteDatabases("");
            Schedules = DB.ExecuteDataset("SELECT ScheduleID, ScheduleName, StartTime, ExecutionMode, `Interval`, WeekDays, MonthDays FROM tsysDeploymentSchedules ORDER BY ScheduleName");
        }
    }
}
