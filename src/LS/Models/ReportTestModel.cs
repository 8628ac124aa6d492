using System.Collections.Generic;

namespace LS.Models
{
    /// <summary>The scanning report page (Scanning/report.aspx?det=): the report, its title and @parameters (handed on to
    /// ReportJson.aspx), the licence, and for the Asset Radar logs (IsAssetRadar) the server tabs ("All Scanservers" first when
    /// there are several) with the one shown and whether credential-free device recognition runs on any server.</summary>
    public class ReportTestModel
    {
        public string ReportName { get; set; }
        public string Title { get; set; }
        public string DbParams { get; set; } = "";
        public License License { get; set; }
        public int LicensedAssets { get; set; }
        public bool IsAssetRadar { get; set; }
        public bool IsCdrEnabled { get; set; }
        public List<ScanServer> ScanServers { get; set; } = new List<ScanServer>();
        public string Servername { get; set; }
        /// <summary>Set when the page can't show the report; the page answers with it.</summary>
        public ErrorResult ErrorResult { get; set; }
    }
}
