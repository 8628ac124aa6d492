/*
 * A reports master page that decides read-only mode from the det request value. It also loads the
 * scan server list and a cached table of history tables into public fields.
 */
using System.Web;
using System.Web.UI;

public partial class Reports_Reports : MasterPage
{
    public string url = LS.Utils.GetEncodedQueryString("title");
    public bool isreadonly = false;

    public System.Data.DataTable ScanServers;
    public System.Data.DataTable dschanges;

    protected void Page_Load(object sender, System.EventArgs e)
    {
      

        HttpContext current = HttpContext.Current;
        string det = current.Request["det"];
        if (!string.IsNullOrEmpty(det))
        {
            det = current.Server.UrlDecode(det);
            // The page is read-only when det decodes to "all" or "changes", or when
            // LS.General.IsReport rejects it. Other values keep editing enabled.
            if (det == "all" || det == "changes" || !LS.General.IsReport(det))
            {
                isreadonly = true;
            }
        }
        else
        {
            // A missing or empty det also means read-only.
            isreadonly = true;
        }

        ScanServers = LS.DB.ExecuteDataset("SELECT * FROM tsysASServers ORDER BY ServerName", true);

        dschanges = LS.DB.GetDataFromCache(false, 60, "Web60DsChanges", "SELECT * FROM tsyshisttables ORDER BY Display");

    }
}
