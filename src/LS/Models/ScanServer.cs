namespace LS.Models
{
    /// <summary>A scanning server (tsysASServers).</summary>
    public class ScanServer
    {
        public string ServerName { get; set; }
        public bool Is64bit { get; set; }
    }
}
