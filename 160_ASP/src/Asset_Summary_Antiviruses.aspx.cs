/*
 * Fills three tables for the antivirus section of one asset's summary, each filtered by the
 * AssetID query value. The Read permission check runs before any parsing or database access. The
 * first two queries split antivirus rows by whether productUpToDate is set. The third lists
 * installed software whose name matches a known antivirus pattern.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using LS;
using LS.Controllers;
using LS.DAL;
using LS.Enums;
using LS.Models.Ot;


public partial class Asset_Summary_Antiviruses : NoViewStatePage {
    public DataTable DsAntivirus = new DataTable();
    public DataTable DsAntivirusSoftware = new DataTable();
    public DataTable DsAntivirusServer = new DataTable();

    protected void Page_Load(object sender, EventArgs e) {
        User.Current().CheckRoleRedirect(Permission.Read);
        int assetId = int.Parse(Request["AssetID"]);
        // Rows with productUpToDate set are grouped by name, on-access flag and up-to-date flag,
        // keeping the latest LastChanged and scan time per group. Because of the INNER JOIN, an
        // asset with no TsysLastscan row gets no rows.
        DsAntivirus = DB.ExecuteDataset(@"SELECT tblAntivirus.DisplayName, max(tblAntivirus.LastChanged) as LastChanged, tblAntivirus.onAccessScanningEnabled , tblAntivirus.productUpToDate, max(TsysLastscan.Lasttime) As LastScantime 
                                        FROM tblAntivirus INNER JOIN TsysLastscan on tblAntivirus.AssetID = TsysLastscan.AssetID 
                                        WHERE TsysLastscan.AssetID = @assetID and tblAntivirus.productUpToDate is not null 
                                        group by tblAntivirus.DisplayName,tblAntivirus.onAccessScanningEnabled , tblAntivirus.productUpToDate", true,
         DB.NewDBParameter("@assetID", assetId));
        // Takes only rows where both productUpToDate and ProductState are null, so none of them
        // also appear in DsAntivirus. A row with a null productUpToDate but a set ProductState
        // appears in neither table.
        DsAntivirusServer = DB.ExecuteDataset(@"SELECT tblAntivirus.DisplayName, max(tblAntivirus.LastChanged) as LastChanged, tblAntivirus.onAccessScanningEnabled, max(TsysLastscan.Lasttime) As LastScantime 
                                        FROM tblAntivirus INNER JOIN TsysLastscan on tblAntivirus.AssetID = TsysLastscan.AssetID 
                                        WHERE TsysLastscan.AssetID = @assetID and tblAntivirus.productUpToDate is null  and tblAntivirus.ProductState is null
                                        group by tblAntivirus.DisplayName,tblAntivirus.onAccessScanningEnabled", true,
        DB.NewDBParameter("@assetID", assetId));
        // The LIKE join treats each tsysantivirus.Software value as a pattern. DISTINCT keeps a
        // name once even when several patterns or install rows match it.
        DsAntivirusSoftware = DB.ExecuteDataset(@"SELECT DISTINCT tblSoftwareUni.softwareName
        FROM tblSoftware INNER JOIN tblSoftwareUni ON tblSoftwareUni.SoftID = tblSoftware.softID 
        INNER JOIN tsysantivirus ON tblSoftwareUni.softwareName LIKE tsysantivirus.Software 
        WHERE (tblSoftware.AssetID = @assetID)", true, DB.NewDBParameter("@assetID", assetId));
    }
}
