using System.Data;

namespace LS.Models.ViewModels
{
    /// <summary>One page of a scanning server's targets list, with the filters, sort and page it was read with.</summary>
    public class ScanningTargetsViewModel
    {
        public string Scanserver;
        public DataTable Targets;
        public int Amount;
        public int Page;
        public int Enabled = -1;
        public int Type = -1;
        public string Target = "";
        public string Description = "";
        public string Selected = "-1";
        public bool MigrateToNetworkDiscovery;
    }
}
