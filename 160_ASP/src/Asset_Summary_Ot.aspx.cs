/*
 * Builds OT module data for one asset, but only when the sync feature toggle is on and the type is
 * Ot. The module's bus-config id decides how the main module is reached: directly through its own
 * bus config, or one hop further through a parent module's bus config. That choice drives both the
 * join chain in the main query and the later main-module lookup. Extended key/value info loads
 * only when the module is its own main module. Scanned-by data comes from the controller when the
 * joined row has no sensor name.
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

public partial class Asset_Summary_Ot : NoViewStatePage {

    private static readonly OtController OtController = new OtController(new OtRepository());

    public DataTable DsOt = new DataTable();
    public DataTable DsOtExtendedInfo = new DataTable();
    public OtScannedBy OtScannedBy;
    public int Type;

    protected void Page_Load(object sender, EventArgs e) {
        User.Current().CheckRoleRedirect(Permission.Read);

        var assetId = int.Parse(Request["AssetID"]);
        Type = int.Parse(Request["type"]);

        // Returning here leaves DsOt and DsOtExtendedInfo empty and OtScannedBy null.
        if (!Miletra.FeatureToggles.FeatureTogglesProvider.IsSyncOtDataToClassicEnabled || Type != (int)AssetType.Ot)
            return;

        var busConfigId = OtController.GetBusConfigIdByAssetId(assetId);
        // A DBNull result marks a module without its own bus config, which selects the
        // parent-based path in both branches below.
        var busconfignull =  busConfigId == DBNull.Value;

        var otJoin = string.Empty;

        if (!busconfignull)
        {
            // Reaches the main module straight from the module's own bus config. LastScannedBy
            // finds each main module's latest LastScan and matches it to scanned-by rows that
            // carry that time.
            otJoin = @"LEFT JOIN tblOTBusConfig ON tblOTBusConfig.Id = tblOTModule.BusConfigId
                        LEFT JOIN tblOTMainModule ON tblOTBusConfig.MainModuleId = tblOTMainModule.Id
                        LEFT JOIN tblOTScannedBy ON tblOTMainModule.Id = tblOTScannedBy.MainModuleId
                        LEFT JOIN (
                            SELECT MainModuleId, MAX(LastScan) AS LastScanned
                            FROM tblOTScannedBy
                            GROUP BY MainModuleId
                        ) AS LastScannedBy ON tblOTScannedBy.MainModuleId = LastScannedBy.MainModuleId AND tblOTScannedBy.LastScan = LastScannedBy.LastScanned";
        }
        else
        {
            // Goes from the module's bus config to its owning parent module, then through the
            // parent's bus config to the main module.
            otJoin = @"LEFT JOIN tblOTBusConfig ON tblOTBusConfig.Id = tblOTModule.BusConfigId
                        LEFT JOIN tblOTModule as parentModule ON parentModule.Id = tblOTBusConfig.ModuleId
                        LEFT JOIN tblOTBusConfig as parentBusConfig ON parentBusConfig.Id = parentModule.BusConfigId
                        LEFT JOIN tblOTMainModule ON parentBusConfig.MainModuleId = tblOTMainModule.Id
                        LEFT JOIN tblOTScannedBy ON tblOTMainModule.Id = tblOTScannedBy.MainModuleId
                        LEFT JOIN (
                            SELECT MainModuleId, MAX(LastScan) AS LastScanned
                            FROM tblOTScannedBy
                            GROUP BY MainModuleId
                        ) AS LastScannedBy ON tblOTScannedBy.MainModuleId = LastScannedBy.MainModuleId AND tblOTScannedBy.LastScan = LastScannedBy.LastScanned";
        }

        // otJoin is always one of the two literals above, and the asset id is bound as a
        // parameter.
        var query = @"SELECT tblOTModule.Id as OtModuleId, tblOTModule.ComponentType as OtComponentType,
                    tblOTModule.Route as OtRoute, tblOTModule.PartNumber as OtPartNumber,
                    tblOTModule.PositionInBusConfig as OtPositionInBusConfig, tblOTScannedBy.Port as OtPort,
                    tblOTScannedBy.LastTried as OtLastTried, tblOTScannedBy.LastScan as OtLastScan,
                    tblOTScannedBy.ProtocolName as OtProtocolName,
                    tblOTScannedBy.ScanTargetName as OtScanTargetName, tblOTScannedBy.SensorName as OtSensorName, tblOTScannedBy.SensorId as OtSensorId,
                    tblOTMainModule.Route as OTMainModuleRoute FROM tblOTModule " + otJoin + " WHERE tblOTModule.AssetId = @AssetId";

        DsOt = DB.ExecuteDataset(query, true, DB.NewDBParameter("@AssetId", assetId));

        // With no module rows there is nothing to key the lookups below on, so the extended info
        // and scanned-by data stay unset.
        if (DsOt.Rows.Count == 0)
            return;

        // Only the first row's id is used. DataTable column lookup ignores case, so otmoduleId
        // finds the OtModuleId alias. A value that does not parse leaves Guid.Empty.
        Guid.TryParse(DsOt.Rows[0]["otmoduleId"].ToString(), out Guid otModuleId);

        Guid mainModuleId;

        // Repeats the same direct or parent-based path as the join chosen above, so the main
        // module is resolved the same way.
        if (!busconfignull)
        {
            mainModuleId = Utils.FixDbNull<Guid>(DB.ExecuteScalar(@"SELECT tblOTBusConfig.MainModuleId
                                                                    FROM tblOTBusConfig
                                                                    JOIN tblOTModule ON tblOTBusConfig.Id = tblOTModule.BusConfigId
                                                                    WHERE tblOTModule.Id = @moduleId", true, DB.NewDBParameter("@moduleId", otModuleId)));
        }
        else
        {
            mainModuleId = Utils.FixDbNull<Guid>(DB.ExecuteScalar(@"SELECT parentBusConfig.MainModuleId
                                                                    FROM tblOTBusConfig as parentBusConfig
                                                                    JOIN tblOTModule as parentModule ON parentModule.BusConfigId = parentBusConfig.Id
                                                                    JOIN tblOTBusConfig ON tblOTBusConfig.ModuleId = parentModule.Id
                                                                    JOIN tblOTModule ON tblOTBusConfig.Id = tblOTModule.BusConfigId
                                                                    WHERE tblOTModule.Id = @moduleId", true, DB.NewDBParameter("@moduleId", otModuleId)));
        }

        // Extended info is fetched only when the module is its own main module and the id is not
        // Guid.Empty. For example, a child module whose chain leads to a different main module
        // gets none.
        if (mainModuleId == otModuleId && mainModuleId != Guid.Empty) {
            DsOtExtendedInfo = DB.ExecuteDataset(@"SELECT [Key], [Value] FROM tblOTMainModuleExtendedInformation
                                    WHERE MainModuleId=@mainModuleId", true, DB.NewDBParameter("@mainModuleId", mainModuleId));
        }

        // The controller lookup runs only as a fallback, when the joined first row carries no
        // sensor name.
        if (string.IsNullOrEmpty(Utils.FixDbNull<string>(DsOt.Rows[0]["OtSensorName"]))) {
            OtScannedBy = OtController.GetScannedBy(assetId);
        }
    }
}
