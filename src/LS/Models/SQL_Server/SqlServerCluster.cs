using System.Collections.Generic;

namespace LS.Models.SQL_Server
{
    /// <summary>The failover cluster a SQL Server instance runs on, and its nodes.</summary>
    public class SqlServerCluster
    {
        public string Name { get; set; }
        public List<SqlServerClusterNode> ClusterNodes { get; set; } = new List<SqlServerClusterNode>();
    }
}
