namespace LS.Models
{
    /// <summary>A scanning server (tsysASServers).</summary>
    public class ScanServer
    {
        public string ServerName { get; set; }
        public bool Is64bit { get; set; }
        // WR-9 server options: the server that cleans IoMT data, recognises devices without credentials, tracks warranty
        public bool IomtCleanup { get; set; }
        public bool? EnableAssetRecognition { get; set; }
        public bool EnableWarrantyScanning { get; set; }
        // WR-14 cloud link pages: the service's version and its last poll of the database
        public string Version { get; set; }
        public System.DateTime ServiceLastPolled { get; set; }
    }
}
