// One node of a widget's overview tree (the Azure overview: subscriptions, resource groups, machines and their parts): its
// text and icon, whether it shows and starts open, its children, the asset it is, or the report (procedure, title and the
// variable with its value) its text opens.
using System.Collections.Generic;

namespace LS.Models.WidgetBuilder
{
    public class DisplayPrintItem
    {
        public string Name { get; set; }
        public string Text { get; set; }
        public string IconPath { get; set; }
        public bool Show { get; set; }
        public bool IsToggleOpen { get; set; }
        public List<DisplayPrintItem> Children { get; set; } = new List<DisplayPrintItem>();
        public bool IsAsset { get; set; }
        public int AssetId { get; set; }
        public string ReportName { get; set; }
        public string ReportTitle { get; set; }
        public string ReportVariable { get; set; }
        public string ReportValue { get; set; }
    }
}
