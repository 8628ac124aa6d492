using System.Web;
using LS.Models.ViewModels;

namespace LS.Models.Settings
{
    /// <summary>The software report page (Software/report.aspx): the report page's data (Report/report.aspx) for the report the
    /// request names, shown inside the software master.</summary>
    public class SoftwareReportViewModel : ReportLoadViewModel
    {
        public SoftwareReportViewModel(HttpRequest request) => WS.Reportaspx.Fill(this, request);
    }
}
