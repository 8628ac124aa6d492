// The directory scanning scope of a scanning server (its tsysASServers row, which the scanning service reads: SADDCOMP, SADDUSER,
// RMDICOMP, RMDIUSER, ScanLastLogon, REFRADCOMP, REFRADUSERS and the columns of the other names).
namespace LS.Models.ActiveDirectory
{
    public class AdScanningOptions
    {
        public bool ScanDisabledComputers { get; set; }
        public bool RemoveDisabledComputers { get; set; }
        public bool ScanDisabledUsers { get; set; }
        public bool RemoveDisabledUsers { get; set; }
        public bool ScanLastLogon { get; set; }
        public bool RefreshComputerDetails { get; set; }
        public bool RefreshUserDetails { get; set; }
        public bool SkipCrossDomainADRelations { get; set; }
        public bool SkipUnknownDomainADRelations { get; set; }
        public bool IgnoreNonWindowsForComputerPaths { get; set; }
        public bool ScanSecurityGroups { get; set; }
        public bool ScanDisabledAzureAdUsers { get; set; }
        public bool RemoveDisabledAzureAdUsers { get; set; }
        public bool RefreshAzureAdUserDetails { get; set; }
    }
}
