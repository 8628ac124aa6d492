/*
 * Checks that the user may view information, then loads last-scan details for one asset and scan
 * configuration into public fields for the page markup. A stored procedure supplies scan times,
 * with a Windows cluster fallback, and the SCCM last scan date is read separately.
 */
using System;
using System.Data;
using LS;
using LS.Enums;

public partial class Asset_Helpers_LastScanRow : NoViewStatePage
{
    public DataTable RstScanTime;
    public DataTable SccmScanDate;
    public int AssetId;
    public string CfgName;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.xViewInformation);

        // int.Parse throws when AssetId is absent or not numeric, so no query runs.
        AssetId = int.Parse(Request["AssetId"]);
        CfgName = Request["cfgname"];

        RstScanTime = DB.ExecuteObject("web50getScantime", true, DB.NewDBParameter("@comp", Request["assetid"]), DB.NewDBParameter("@CFGNAME", CfgName));

        SccmScanDate = DB.ExecuteDataset(@"SELECT LastScanDate FROM tblsccmasset WHERE AssetID = @assetId", DB.NewDBParameter("@assetId", AssetId));

        //If there is no entry in RstScanTime, try to get scandate from cluster scans
        if(RstScanTime.Rows.Count == 0 && Request["cfgname"].ToLowerInvariant() == "windowscluster")
        {
            // Reached only when the procedure returned no rows and cfgname is windowscluster in
            // any letter case; it takes one scan row from any node that shares a cluster with this
            // asset, including the asset itself.
            RstScanTime = DB.ExecuteDataset(@"SELECT TOP 1 TsysWaittime.Waitdays, TsysLastscan.Lasttime, TsysLastscan.Scantime, TsysWaittime.Mode
                                            FROM  TsysWaittime
                                            INNER JOIN TsysLastscan ON TsysWaittime.CFGCode = TsysLastscan.CFGcode
                                            WHERE TsysWaittime.CFGname = @CFGNAME AND TsysLastscan.AssetID IN (
	                                            SELECT AssetId FROM tblWindowsClusterNode WHERE WindowsClusterId IN (
		                                            SELECT WindowsClusterId FROM tblWindowsClusterNode WHERE tblWindowsClusterNode.AssetId = @assetId
	                                            )
                                            )",
                                            DB.NewDBParameter("@CFGNAME", CfgName), DB.NewDBParameter("@assetId", AssetId));
        }
    }
}
