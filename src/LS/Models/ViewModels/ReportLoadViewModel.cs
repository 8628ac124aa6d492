// Data of the report page (Report/report.aspx): which report it shows, its title and the @parameters it runs with.
namespace LS.Models.ViewModels
{
    public class ReportLoadViewModel
    {
        public string ReportName;
        public string Title;
        /// <summary>The request's report parameters ("&amp;@name=value..."), handed on to ReportJson.aspx.</summary>
        public string DbParams = "";
        public License License;
        public int LicensedAssets;
        public bool ShowLifecycleDataInfoBlock;
        public bool ShowSoftwareNormalizationInfoBlock;
        /// <summary>The report's query for its export links (det, title and the report parameters; ReportInsert.aspx).</summary>
        public string Url = "";
        /// <summary>The export links are shown: the user may see reports (ReportInsert.aspx).</summary>
        public bool ShowExport;
    }
}
