// Firstrun/Default.aspx: what the first-run wizard shows (mode, which steps are done, the steps whose pages it executes).
using System.Collections.Generic;

namespace LS.Models.ViewModels
{
    public class FirstRunViewModel
    {
        /// <summary>On-premises ("classic") management was chosen (?classic=1) — the management type step is skipped.</summary>
        public bool Classic { get; set; }
        public bool ClassicOption { get; set; }
        public bool AdvancedScanningConfig { get; set; }
        /// <summary>A cloud linking token file lies beside the site (the installer's cloud-first setup).</summary>
        public bool IsCloudTokenFileFound { get; set; }
        public bool IsLicenseFilledIn { get; set; }
        public bool AreAdminCredentialsFilledIn { get; set; }
        public string ServerName { get; set; } = "";
        public List<FirstRunPage> AllPages { get; set; } = new List<FirstRunPage>();
    }
}
