using System;

namespace LS.Models.AutoUpdate
{
    /// <summary>A server running the AutoUpdate service (tsysAutoUpdateService); it polls every minute.</summary>
    public class AutoUpdateService
    {
        public string ServerName { get; set; }
        public string Version { get; set; }
        public DateTime? ServiceLastPolledUtc { get; set; }
        public bool IsPrimary { get; set; }
    }
}
