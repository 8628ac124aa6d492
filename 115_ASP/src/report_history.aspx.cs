/*
 * Loads one page of asset change history joined with asset details, newest hour first, paging by a
 * query-string offset with a fixed page size of 200.
 */
using System;
using LS;
using System.Data;
using System.Web.UI;

public partial class history : Page
{
    protected int start;
    protected int reclength;
    protected DataTable DsHistory;
    protected DataTable dt = new DataTable();
    protected int oldcomputer;
    protected DateTime oldhour;
    protected int pos;

    protected void Page_Load(object sender, EventArgs e)
    {
        // A missing start gives 0, so the first page; a non-numeric value throws.
        start = Convert.ToInt32(Request.QueryString["start"]);
        // Keeps OFFSET non-negative.
        if (start < 0) start = 0;
        reclength = 200;

        // byhour cuts each change time down to its hour, so 14:37 becomes 14:00.
        DsHistory = DB.ExecuteDataset(@"
SELECT tblHistory.AssetId, tblHistory.Lastchanged as LastChanged, tblHistory.Item,tblassets.assetname, tblHistory.action,tblassets.compimage,tblhistory.trackercode, fqdn,
DATEADD(hour, DATEDIFF(hour, 0, tblHistory.Lastchanged), 0) as byhour
FROM tblHistory JOIN tblAssets ON tblHistory.AssetId = tblAssets.AssetID
ORDER BY byhour DESC, tblHistory.AssetID, tblHistory.Trackercode DESC
OFFSET @start ROWS FETCH NEXT @reclength ROWS ONLY", DB.NewDBParameter("@start", start), DB.NewDBParameter("@reclength", reclength));
    }
}
