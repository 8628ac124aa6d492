namespace LS.Models.SQL_Server
{
    /// <summary>A node of a SQL Server cluster; the asset it is, when the node's name matches a scanned asset.</summary>
    public class SqlServerClusterNode
    {
        public string Name { get; set; }
        public int? LinkedAssetId { get; set; }
    }
}
