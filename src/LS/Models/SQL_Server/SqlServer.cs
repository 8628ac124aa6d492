using System.Collections.Generic;

namespace LS.Models.SQL_Server
{
    /// <summary>A SQL Server instance found on an asset, with its services, databases and cluster.</summary>
    public class SqlServer
    {
        public int SqlServerId { get; set; }
        public string DisplayVersion { get; set; }
        public string SkuName { get; set; }
        public string ServiceName { get; set; }
        public string InstanceName { get; set; }
        public string InstanceId { get; set; }
        public string Version { get; set; }
        public string FileVersion { get; set; }
        public int SpLevel { get; set; }
        public int IsWow64 { get; set; }
        public string LanguageName { get; set; }
        public string InstallPath { get; set; }
        public string DataPath { get; set; }
        public int Authentication { get; set; }
        public bool IsClustered { get; set; }
        public SqlServerCluster Cluster { get; set; }
        public List<SqlServerService> Services { get; set; } = new List<SqlServerService>();
        public List<SqlServerDatabase> Databases { get; set; } = new List<SqlServerDatabase>();
    }
}
