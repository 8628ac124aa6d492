using System.Collections.Generic;
using LS.Enums;

namespace LS.Models.ViewModels.Widgets
{
    /// <summary>The number widget's settings and its value (Widgets/Number.aspx).</summary>
    public class NumberViewModel
    {
        public string NumberTitle { get; set; } = "Number";
        public string Icon { get; set; } = "";
        public bool IsReport { get; set; } = true;
        public string ReportQuery { get; set; } = "";
        public string TableName { get; set; } = "";
        public string ColumnName { get; set; } = "";
        public ColumnAggregationType ColumnAgg { get; set; } = ColumnAggregationType.SUM;
        public decimal NumberValue { get; set; }
        /// <summary>The reports to count (report name → title).</summary>
        public Dictionary<string, string> Reports { get; set; } = new Dictionary<string, string>();
        /// <summary>The inventory tables (tbl*) a number can be taken from.</summary>
        public List<string> Tables { get; set; } = new List<string>();
    }
}
