using System.Management;
using PrineMex.Domain.DriverScanning;
using PrineMex.Domain.Scanning;
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities.Wmi;

namespace PrineMex.BL.DriverScanning;

/// <summary>
/// The drivers of a Windows computer over WMI (root\cimv2 of the target's address, with the target's token credential, or the
/// service's own account when the computer is this server): its system drivers (Win32_SystemDriver, tblSystemDriver), the PnP
/// devices those drivers serve (Win32_PnPEntity with a Service, tblSystemDriverPnpEntity) and its signed PnP drivers
/// (Win32_PnPSignedDriver, tblPnpSignedDriver), its printer drivers and the printers using them (tblPrinterDriver, tblPrinterDriverDevice).
/// Each scan replaces the asset's earlier rows.
/// </summary>
public partial class DriverScanningManager
{
    private static List<WmiResultDictionary> Query(WmiScanningTarget target, string query)
    {
        var options = new ConnectionOptions();
        if (!string.IsNullOrEmpty(target.UserName?.ToString()))
        {
            options.Username = target.UserName.ToString();
            options.SecurePassword = target.Password;
        }
        var scope = new ManagementScope($@"\\{target.IpAddress}\root\cimv2", options);
        scope.Connect();
        return WmiUtils.GetForwardOnlyObjectCollection(query, scope);
    }

    private static string Text(WmiResultDictionary row, string name) => row.TryGetValue(name, out var value) ? value?.ToString() : null;

    public dynamic ScanSystemDrivers(object scanningTarget) =>
        Query((WmiScanningTarget)scanningTarget, "SELECT Name, DisplayName, Description, PathName, ServiceType, StartMode, State FROM Win32_SystemDriver")
            .Select(row => new SystemDriver
            {
                SystemDriverUni = new SystemDriverUni { Name = Text(row, "Name"), DisplayName = Text(row, "DisplayName"), Description = Text(row, "Description"),
                    PathName = Text(row, "PathName"), ServiceType = Text(row, "ServiceType") },
                StartMode = Text(row, "StartMode"), State = Text(row, "State")
            }).ToList();

    public dynamic ScanSystemDriverPnPEntities(object scanningTarget) =>
        Query((WmiScanningTarget)scanningTarget, "SELECT Name, DeviceID, Service, Manufacturer FROM Win32_PnPEntity WHERE Service IS NOT NULL")
            .Select(row => new SystemDriverPnpEntity { Name = Text(row, "Name"), DeviceId = Text(row, "DeviceID"), Service = Text(row, "Service"), Manufacturer = Text(row, "Manufacturer") })
            .ToList();

    public dynamic ScanPnpSignedDrivers(WmiScanningTarget target) =>
        Query(target, "SELECT DeviceID, DeviceName, Description, Manufacturer, DriverProviderName, DriverVersion, DriverDate, InfName FROM Win32_PnPSignedDriver")
            .Select(row => new PnpSignedDriver
            {
                DeviceId = Text(row, "DeviceID"), DriverVersion = Text(row, "DriverVersion"), DriverDate = WmiUtils.WmiDateToDate(Text(row, "DriverDate")),
                PnpSignedDriverUni = new PnpSignedDriverUni { DeviceName = Text(row, "DeviceName"), Description = Text(row, "Description"), Manufacturer = Text(row, "Manufacturer"),
                    DriverProviderName = Text(row, "DriverProviderName"), InfName = Text(row, "InfName") }
            }).ToList();

    private static void Remove(string table, object assetId) =>
        DB.Instance.ExecuteNonQuery("DELETE FROM " + table + " WHERE AssetID = @AssetID", DB.Instance.NewDBParameter("@AssetID", assetId));

    public void RemoveOldSystemDriversByAssetId(object assetId) => Remove("tblSystemDriver", assetId);

    public void RemoveOldSystemDriverPnpEntitiesByAssetId(object assetId) => Remove("tblSystemDriverPnpEntity", assetId);

    public void RemoveOldPnpSignedDriversByAssetId(object assetId) => Remove("tblPnpSignedDriver", assetId);

    public void SaveSystemDrivers(object driversScanned, IScanningAsset asset)
    {
        foreach (SystemDriver driver in (IEnumerable<SystemDriver>)driversScanned)
        {
            var uni = driver.SystemDriverUni;
            DB.Instance.ExecuteNonQuery("INSERT INTO tblSystemDriver (AssetID, Name, DisplayName, Description, PathName, ServiceType, StartMode, State, LastChanged) " +
                "VALUES (@AssetID, @Name, @DisplayName, @Description, @PathName, @ServiceType, @StartMode, @State, @LastChanged)",
                P("@AssetID", asset.AssetIdNumeric), P("@Name", uni.Name), P("@DisplayName", uni.DisplayName), P("@Description", uni.Description), P("@PathName", uni.PathName),
                P("@ServiceType", uni.ServiceType), P("@StartMode", driver.StartMode), P("@State", driver.State), P("@LastChanged", DateTime.Now));
        }
    }

    public void SaveSystemDriversPnpEntities(IScanningAsset asset, object driversPnpScanned)
    {
        foreach (SystemDriverPnpEntity entity in (IEnumerable<SystemDriverPnpEntity>)driversPnpScanned)
        {
            DB.Instance.ExecuteNonQuery("INSERT INTO tblSystemDriverPnpEntity (AssetID, Name, DeviceID, Service, Manufacturer, LastChanged) VALUES (@AssetID, @Name, @DeviceID, @Service, @Manufacturer, @LastChanged)",
                P("@AssetID", asset.AssetIdNumeric), P("@Name", entity.Name), P("@DeviceID", entity.DeviceId), P("@Service", entity.Service), P("@Manufacturer", entity.Manufacturer),
                P("@LastChanged", DateTime.Now));
        }
    }

    public void SavePnpSignedDrivers(object drivers, IScanningAsset asset)
    {
        foreach (PnpSignedDriver driver in (IEnumerable<PnpSignedDriver>)drivers)
        {
            var uni = driver.PnpSignedDriverUni;
            DB.Instance.ExecuteNonQuery("INSERT INTO tblPnpSignedDriver (AssetID, DeviceID, DeviceName, Description, Manufacturer, DriverProviderName, DriverVersion, DriverDate, InfName, LastChanged) " +
                "VALUES (@AssetID, @DeviceID, @DeviceName, @Description, @Manufacturer, @DriverProviderName, @DriverVersion, @DriverDate, @InfName, @LastChanged)",
                P("@AssetID", asset.AssetIdNumeric), P("@DeviceID", driver.DeviceId), P("@DeviceName", uni.DeviceName), P("@Description", uni.Description),
                P("@Manufacturer", uni.Manufacturer), P("@DriverProviderName", uni.DriverProviderName), P("@DriverVersion", driver.DriverVersion), P("@DriverDate", driver.DriverDate),
                P("@InfName", uni.InfName), P("@LastChanged", DateTime.Now));
        }
    }

    /// <summary>The printer drivers (Win32_PrinterDriver) and, as the devices linked to them, the printers using each (Win32_Printer.DriverName,
    /// saved to tblPrinterDriverDevice here).</summary>
    public dynamic ScanPrinterDriverCompletelyAndSaveLinkedDevices(WmiScanningTarget target, IScanningAsset asset)
    {
        var drivers = Query(target, "SELECT Name, DriverPath, ConfigFile, Version, SupportedPlatform FROM Win32_PrinterDriver")
            .Select(row => new PrinterDriver
            {
                PrinterDriverUni = new PrinterDriverUni { Name = Text(row, "Name"), SupportedPlatform = Text(row, "SupportedPlatform") },
                DriverPath = Text(row, "DriverPath"), ConfigFile = Text(row, "ConfigFile"), Version = Text(row, "Version")
            }).ToList();
        foreach (var printer in Query(target, "SELECT Name, DriverName FROM Win32_Printer"))
        {
            // the driver's WMI name is "name,version,platform"; a printer names the driver by its name alone
            if (drivers.Any(driver => driver.PrinterDriverUni.Name?.Split(',')[0] == Text(printer, "DriverName")))
            {
                DB.Instance.ExecuteNonQuery("INSERT INTO tblPrinterDriverDevice (AssetID, DriverName, PrinterName, LastChanged) VALUES (@AssetID, @DriverName, @PrinterName, @LastChanged)",
                    P("@AssetID", asset.AssetIdNumeric), P("@DriverName", Text(printer, "DriverName")), P("@PrinterName", Text(printer, "Name")), P("@LastChanged", DateTime.Now));
            }
        }
        return drivers;
    }

    public void RemoveOldPrinterDriversByAssetId(object assetId) => Remove("tblPrinterDriver", assetId);

    public void RemoveOldPrinterDriverDeviceByAssetId(object assetId) => Remove("tblPrinterDriverDevice", assetId);

    // the section's errors of the asset's earlier scans (tblerrors, CFGname PRINTERDRIVERS)
    public void RemoveOldPrinterDriverScanErrors(object assetId) =>
        DB.Instance.ExecuteNonQuery("DELETE FROM tblerrors WHERE AssetID = @AssetID AND CFGname = 'PRINTERDRIVERS'", DB.Instance.NewDBParameter("@AssetID", assetId));

    public void SavePrinterDrivers(object drivers, IScanningAsset asset)
    {
        foreach (PrinterDriver driver in (IEnumerable<PrinterDriver>)drivers)
        {
            DB.Instance.ExecuteNonQuery("INSERT INTO tblPrinterDriver (AssetID, Name, SupportedPlatform, DriverPath, ConfigFile, Version, LastChanged) " +
                "VALUES (@AssetID, @Name, @SupportedPlatform, @DriverPath, @ConfigFile, @Version, @LastChanged)",
                P("@AssetID", asset.AssetIdNumeric), P("@Name", driver.PrinterDriverUni.Name), P("@SupportedPlatform", driver.PrinterDriverUni.SupportedPlatform),
                P("@DriverPath", driver.DriverPath), P("@ConfigFile", driver.ConfigFile), P("@Version", driver.Version), P("@LastChanged", DateTime.Now));
        }
    }

    private static System.Data.IDbDataParameter P(string name, object value) => DB.Instance.NewDBParameter(name, value ?? DBNull.Value);
}
