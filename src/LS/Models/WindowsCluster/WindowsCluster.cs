namespace LS.Models.WindowsCluster
{
    /// <summary>A Windows failover cluster (tblWindowsCluster), known by name and domain.</summary>
    public class WindowsCluster
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Domain { get; set; }
    }
}
