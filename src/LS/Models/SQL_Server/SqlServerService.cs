namespace LS.Models.SQL_Server
{
    /// <summary>A Windows service of a SQL Server instance, with its start mode and state as the service manager numbers them.</summary>
    public class SqlServerService
    {
        public string Name { get; set; }
        public int? StartupType { get; set; }
        public int? State { get; set; }
    }
}
