using System.Collections.Generic;

namespace LS.Models.ViewModels.Oid
{
    /// <summary>The targets list's filters, sort and page as OidTargets.aspx posts them (the filter row's inputs; Selected is the
    /// input that had the focus, Sort the column's index, 100 targets a page, MappingsOpen the targets whose mappings are shown).</summary>
    public class OidTargetsViewFilter
    {
        public int TargetType { get; set; }
        public string Target { get; set; } = "";
        public string Manufacturer { get; set; } = "";
        public string Model { get; set; } = "";
        public string OidFilter { get; set; } = "";
        public int Enabled { get; set; } = -1;
        public int DeleteOnRescan { get; set; } = -1;
        public string Description { get; set; } = "";
        public string Selected { get; set; } = "";
        public int Sort { get; set; } = 3;
        public string Order { get; set; } = "ASC";
        public int Page { get; set; }
        public List<string> MappingsOpen { get; set; } = new List<string>();
    }
}
