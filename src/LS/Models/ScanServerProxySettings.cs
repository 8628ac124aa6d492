// Firstrun/CloudFirst/AddProxySettings.aspx: a scanning server's proxy (tsysASServers' proxy columns).
namespace LS.Models
{
    public class ScanServerProxySettings
    {
        public bool EnableProxy { get; set; }
        public string ProxyName { get; set; } = "";
        public int ProxyPort { get; set; }
        public int ProxyTimeout { get; set; } = 100;
        public bool EnableProxyAuth { get; set; }
        public string ProxyLogin { get; set; } = "";
        public string ProxyPassword { get; set; } = "";
        public string ProxyDomain { get; set; } = "";
    }
}
