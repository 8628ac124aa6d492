using System.Data;
using LS.Models.DriverScanning;

namespace LS.WS
{
    /// <summary>The asset's drivers tab (Asset/Drivers.aspx): the drivers the scanning service stored for the asset and the state of the
    /// three driver scan items (SYSTEMDRIVERS, PNPSIGNEDDRIVERS, PRINTERDRIVERS, as the service names them in TsysWaittime and tblerrors).</summary>
    public static class DriverData
    {
        public static DriverInfo Load(DriverInfo driverInfo)
        {
            var assetId = DB.NewDBParameter("@assetId", driverInfo.AssetId);
            driverInfo.SystemDrivers = Utils.DataTableToList<SystemDriver>(
                DB.ExecuteDataset("SELECT * FROM tblSystemDriver WHERE AssetId = @assetId ORDER BY Name", assetId));
            driverInfo.PnpSignedDrivers = Utils.DataTableToList<PnpSignedDriver>(
                DB.ExecuteDataset("SELECT * FROM tblPnpSignedDriver WHERE AssetId = @assetId ORDER BY DeviceClass, DeviceName", DB.NewDBParameter("@assetId", driverInfo.AssetId)));
            driverInfo.PrinterDrivers = Utils.DataTableToList<PrinterDriver>(
                DB.ExecuteDataset("SELECT * FROM tblPrinterDriver WHERE AssetId = @assetId ORDER BY Name", DB.NewDBParameter("@assetId", driverInfo.AssetId)));
            driverInfo.IsSystemDriverScanningEnabled = IsScanned("SYSTEMDRIVERS");
            driverInfo.IsPnpSignedDriverScanningEnabled = IsScanned("PNPSIGNEDDRIVERS");
            driverInfo.IsPrinterDriverScanningEnabled = IsScanned("PRINTERDRIVERS");
            driverInfo.SystemDriverScanTime = ScanTime(driverInfo.AssetId, "SYSTEMDRIVERS");
            driverInfo.PnpSignedDriverScanTime = ScanTime(driverInfo.AssetId, "PNPSIGNEDDRIVERS");
            driverInfo.PrinterDriversScanTime = ScanTime(driverInfo.AssetId, "PRINTERDRIVERS");
            driverInfo.PrinterDriverErrorText = DB.ExecuteScalar("SELECT Errortext FROM tblerrors WHERE AssetID = @assetId AND CFGname = 'PRINTERDRIVERS' ORDER BY ErrorID DESC LIMIT 1",
                DB.NewDBParameter("@assetId", driverInfo.AssetId)) as string;
            return driverInfo;
        }

        // the scan item exists and is not left out (ScanItemMode.Enabled)
        private static bool IsScanned(string cfgName) =>
            System.Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM TsysWaittime WHERE CFGname = @cfgName AND Mode = @mode",
                DB.NewDBParameter("@cfgName", cfgName), DB.NewDBParameter("@mode", (int)Enums.ScanItemMode.Enabled))) > 0;

        // CFGname, Waitdays, Lasttime, Scantime of the item's last scan of the asset; null when it was never scanned
        private static DataRow ScanTime(int assetId, string cfgName)
        {
            var rows = DB.ExecuteDataset("SELECT TsysWaittime.CFGname, TsysWaittime.Waitdays, TsysLastscan.Lasttime, TsysLastscan.Scantime FROM TsysWaittime " +
                                         "JOIN TsysLastscan ON TsysLastscan.CFGcode = TsysWaittime.CFGCode WHERE TsysLastscan.AssetID = @assetId AND TsysWaittime.CFGname = @cfgName",
                DB.NewDBParameter("@assetId", assetId), DB.NewDBParameter("@cfgName", cfgName));
            return rows.Rows.Count == 0 ? null : rows.Rows[0];
        }
    }
}
