using System.Collections.Generic;

namespace LS.Models.ViewModels
{
    /// <summary>An asset's scan issues as Asset/ScanIssues.aspx shows them (LS.WS.ScanIssues.Load).</summary>
    public class ScanIssuesViewModel
    {
        public int AssetId { get; set; }
        public string AssetName { get; set; }
        public string Domain { get; set; }
        /// <summary>The panel shown in a popup (no warning icon column).</summary>
        public bool Popup { get; set; }
        /// <summary>A Windows computer that no scan has read yet (no operating system known).</summary>
        public bool IsUnscannedWindows { get; set; }
        /// <summary>The first error's kind.</summary>
        public Enums.ScanError ScanError { get; set; }
        public List<ScanIssue> Errors { get; set; } = new List<ScanIssue>();
        /// <summary>Markup: when the asset was last tried.</summary>
        public string DateTag { get; set; }
        /// <summary>Markup: the icon in front of a heading.</summary>
        public string TitleIcon { get; set; }
        /// <summary>Markup: the "scan issue found" heading row.</summary>
        public string ScanIssueFoundTr { get; set; }
    }

    /// <summary>One row of tblerrors.</summary>
    public class ScanIssue
    {
        public string CfgName { get; set; }
        public string ErrorText { get; set; }
        public int ErrorType { get; set; }
        /// <summary>The heading of an error of no special kind: its section, else "Scan error".</summary>
        public string ErrorMsg => string.IsNullOrEmpty(CfgName) ? "Scan error" : CfgName;
    }
}
