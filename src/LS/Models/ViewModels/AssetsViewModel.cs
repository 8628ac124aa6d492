// Data of the assets list (Assets.aspx): the values its column filters offer and the licence state.
using System;
using System.Collections.Generic;
using System.Data;
using LS.Models.Assets;

namespace LS.Models.ViewModels
{
    public class AssetsViewModel
    {
        public License License;
        public int LicensedAssets;
        public DataTable Assettypes = new DataTable();
        public DataTable Domains = new DataTable();
        public DataTable IpLocations = new DataTable();
        public DataTable Sensors = new DataTable();
        public DataTable Scanservers = new DataTable();
        public List<Tuple<string, string>> Oses = new List<Tuple<string, string>>();
        public List<AssetState> States = new List<AssetState>();
        public List<string> Locations = new List<string>();
        public List<string> Buildings = new List<string>();
        public List<CustomField> CustomFields = new List<CustomField>();
        public bool ContainsSccmScans;
        public bool ShowScanserverColumn;
        public bool ShowMassEditInfo;
        public bool CdrScanningInProgress;
        public bool ShowAddCredentialsBanner;
        public bool ScanningIssues;
    }
}
