/*
 * Builds the operational-technology module view for an asset, but only when the sync feature
 * toggle is on and the type is 296. The module, its main module and its scan details are queried
 * into DsOt. The code then resolves the main module id and loads key/value extended information
 * only when the module is its own main module. When the first row has no sensor name, it falls
 * back to the controller's scanned-by record. Which of the two join chains and scalar queries is
 * used depends on whether the asset's bus config id is DBNull.
 */
using System;
using System.Data;
using System.Web.Profile;
using LS;
using LS.Controllers;
using LS.DAL;
using LS.Enums;
using Miletra.FeatureToggles;

/// <summary>
/// Summary description for Asset_Summary_Ot.
/// </summary>
public class Asset_Summary_Ot : LS.NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.DeviceReadAccess);
        int assetId = int.Parse(Request["AssetID"]);
        Type = int.Parse(Request["type"]);

        if (!FeatureTogglesProvider.IsSyncOtDataToClassicEnabled || Type != 296) return; // Type 296 is for OpenTopology Main Module
        // The test compares against the DBNull.Value singleton. When it holds, the two-level
        // parent chain below is used; otherwise the module's own bus config names its main module.
        bool isMainModuleInMainBusConfig = OtController.GetBusConfigIdByAssetId(assetId) == DBNull.Value; // Check is main module direclty in the main bus config

        string joinString = "";
        if (!isMainModuleInMainBusConfig)
        {
            // The module's bus config points straight at its main module, tblOTScannedBy rows come
            // from that main module, and the derived table finds each main module's latest
            // LastScan.
            joinString = @"LEFT JOIN tblOTBusConfig ON tblOTBusConfig.Id = tblOTModule.BusConfigId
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
            // Two hops up: the module's bus config belongs to a parent module, whose own bus
            // config points at the main module.
            joinString = @"LEFT JOIN tblOTBusConfig ON tblOTBusConfig.Id = tblOTModule.BusConfigId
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
        // joinString is one of two fixed literals; only assetId reaches the query, as a parameter.
        DsOt = LS.DB.ExecuteDataset(@"SELECT tblOTModule.Id as OtModuleId, tblOTModule.ComponentType as OtComponentType,
                    tblOTModule.Route as OtRoute, tblOTModule.PartNumber as OtPartNumber,
                    tblOTModule.PositionInBusConfig as OtPositionInBusConfig, tblOTScannedBy.Port as OtPort,
                    tblOTScannedBy.LastTried as OtLastTried, tblOTScannedBy.LastScan as OtLastScan,
                    tblOTScannedBy.ProtocolName as OtProtocolName,
                    tblOTScannedBy.ScanTargetName as OtScanTargetName, tblOTScannedBy.SensorName as OtSensorName, tblOTScannedBy.SensorId as OtSensorId,
                    tblOTMainModule.Route as OTMainModuleRoute FROM tblOTModule " +
                            joinString +
                            " WHERE tblOTModule.AssetId = @AssetId",
                            true,
                            LS.DB.NewDBParameter("@AssetId", assetId));

        // If the asset has no OT module row, DsOt stays empty and the extended info and scanned-by
        // lookups are skipped.
        if (DsOt.Rows.Count == 0) return;

        // DataRow column lookup by name ignores case, so otmoduleId finds OtModuleId; if parsing
        // fails, moduleId is Guid.Empty.
        Guid.TryParse(DsOt.Rows[0]["otmoduleId"].ToString(), out Guid moduleId);

        Guid mainModuleId;
        // Uses the same branch as the join, so the main module id comes from the same path that
        // fed DsOt.
        if (!isMainModuleInMainBusConfig)
        {
            mainModuleId = Utils.FixDbNull<Guid>(LS.DB.ExecuteScalar(@"SELECT tblOTBusConfig.MainModuleId
                                                                    FROM tblOTBusConfig
                                                                    JOIN tblOTModule ON tblOTBusConfig.Id = tblOTModule.BusConfigId
                                                                    WHERE tblOTModule.Id = @moduleId",
                                                        true,
                                                        LS.DB.NewDBParameter("@moduleId", moduleId)));

        }
        else
        {
            mainModuleId = Utils.FixDbNull<Guid>(LS.DB.ExecuteScalar(@"SELECT parentBusConfig.MainModuleId
                                                                    FROM tblOTBusConfig as parentBusConfig
                                                                    JOIN tblOTModule as parentModule ON parentModule.BusConfigId = parentBusConfig.Id
                                                                    JOIN tblOTBusConfig ON tblOTBusConfig.ModuleId = parentModule.Id
                                                                    JOIN tblOTModule ON tblOTBusConfig.Id = tblOTModule.BusConfigId
                                                                    WHERE tblOTModule.Id = @moduleId",
                                                        true,
                                                        LS.DB.NewDBParameter("@moduleId", moduleId)));
        }

        // To prevent duplicate data only show extended information for the main module
        if (mainModuleId == moduleId && mainModuleId != Guid.Empty)
        {
            // Reached only when the module is its own main module. The Guid.Empty test stops two
            // empty ids, such as an unparsed moduleId and a missing main module, from counting as
            // a match.
            DsOtExtendedInfo = LS.DB.ExecuteDataset(@"SELECT [Key], [Value] FROM tblOTMainModuleExtendedInformation
                                    WHERE MainModuleId=@mainModuleId",
                                    true,
                                    LS.DB.NewDBParameter("@mainModuleId", mainModuleId));
        }

        // Only the first DsOt row's sensor name is checked; when it is null or empty, the
        // scanned-by record is fetched from the controller instead.
        if (string.IsNullOrEmpty(Utils.FixDbNull<string>(DsOt.Rows[0]["OtSensorName"])))
        {
            OtScannedBy = OtController.GetScannedBy(assetId);
        }
    }

    public DataTable DsOt = new DataTable();
    public DataTable DsOtExtendedInfo = new DataTable();
    public LS.Models.Ot.OtScannedBy OtScannedBy;

    public int Type;

    private static readonly OtController OtController = new OtController(new OtRepository());

    protected new DefaultProfile Profile => (DefaultProfile)Context.Profile;

    protected ASP.global_asax ApplicationInstance => (ASP.global_asax)Context.ApplicationInstance;
}
