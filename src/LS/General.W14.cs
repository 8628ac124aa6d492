// Scanning targets (W14): the icon of a Windows event type in the event-log alert lists.
namespace LS
{
    public static partial class General
    {
        /// <summary>Reports the scanning master's left menu counts, in its order; each count is the report's kept total (tsysreports.Total, 0 when none).</summary>
        private static readonly string[] ScanningReports = { "web50scannedinlast7days", "web50scannedinlast24hours", "web50neverscannedOS", "web50dnserrors",
            "web50accessdeniederrors", "web50offlineorfirewalled", "web50otherscanningerrors" };

        public static int[] GetReportAmounts() =>
            System.Array.ConvertAll(ScanningReports, r => DB.ExecuteScalar("SELECT Total FROM tsysreports WHERE Reportquery = @report", DB.NewDBParameter("@report", r)) is int i ? i : 0);

        /// <summary>Icon (file under images/) of an event type: 1 error, 2 warning, 4 information, 8 audit success, 16 audit failure.</summary>
        public static string getEventIcon(object eventType)
        {
            switch (System.Convert.ToInt32(eventType))
            {
                case 1: case 16: return "everror.png";
                case 2: return "evwarning.png";
                default: return "evinformation.png";
            }
        }
    }
}
