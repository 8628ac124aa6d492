using System;

namespace LS.Models.AutoUpdate
{
    /// <summary>A newer version the AutoUpdate program found (tsysAutoUpdateVersion), when its package was downloaded, and its state.</summary>
    public class AutoUpdateVersion
    {
        public string Version { get; set; }
        public DateTime? DownloadTimestamp { get; set; }
        public string Status { get; set; }
    }
}
