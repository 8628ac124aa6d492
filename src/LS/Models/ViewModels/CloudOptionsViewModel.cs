using System.Collections.Generic;
using LS.Models;

namespace LS.Models.ViewModels
{
    /// <summary>What the cloud link actions' forms show (configuration/LinkWithCloudSite/LinkWithCloudSiteActions.aspx).</summary>
    public class CloudOptionsViewModel
    {
        public string Error { get; set; } = "";
        public List<ScanServer> ScanServers { get; set; } = new List<ScanServer>();
        /// <summary>Servers that passed the prerequisite checks.</summary>
        public List<string> SuccessfulScanservers { get; set; } = new List<string>();
        public List<PrerequisiteObject> PrerequisitesList { get; set; } = new List<PrerequisiteObject>();
        public bool ReadyToSync { get; set; }
        /// <summary>The cloud sign-in: the page the user signs in on and the code entered there.</summary>
        public string LoginEndPoint { get; set; } = "";
        public string UserCode { get; set; } = "";
        public string WorkingRegion { get; set; }
        public string OrderReference { get; set; } = "";
        public string LecWebsite { get; set; } = "";
    }
}
