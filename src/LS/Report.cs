namespace LS
{
    /// <summary>A report (tsysreports): its query (the view it reads) and title.</summary>
    public class Report
    {
        public string Reportquery { get; set; }
        public string ReportTitle { get; set; }
    }
}
