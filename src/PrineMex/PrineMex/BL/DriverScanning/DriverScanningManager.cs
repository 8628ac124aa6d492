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
/// Each scan replaces the asset's earlier rows. An agent or push scan carries the same WMI properties in its XML (XmlDriverDataExtractor),
/// read into the same drivers by the same mappings and saved here (SaveWindowsDriverDataRetrievedFromXml).
/// </summary>
public partial class DriverScanningManager : PrineMex.IBL.DriverScanning.IDriverScanningManager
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

    public const string SystemDriverQuery = "SELECT Name, DisplayName, Description, PathName, ServiceType, StartMode, State FROM Win32_SystemDriver";
    public const string PnpSignedDriverQuery = "SELECT DeviceID, DeviceName, Description, Manufacturer, DriverProviderName, DriverVersion, DriverDate, InfName FROM Win32_PnPSignedDriver";
    public const string PrinterDriverQuery = "SELECT Name, DriverPath, ConfigFile, Version, SupportedPlatform FROM Win32_PrinterDriver";

    /// <summary>A system driver from its WMI properties (by name: a WMI row's or an agent XML item's).</summary>
    public static SystemDriver ToSystemDriver(Func<string, string> value) => new SystemDriver
    {
        SystemDriverUni = new SystemDriverUni { Name = value("Name"), DisplayName = value("DisplayName"), Description = value("Description"),
            PathName = value("PathName"), ServiceType = value("ServiceType") },
        StartMode = value("StartMode"), State = value("State")
    };

    public static PnpSignedDriver ToPnpSignedDriver(Func<string, string> value) => new PnpSignedDriver
    {
        DeviceId = value("DeviceID"), DriverVersion = value("DriverVersion"), DriverDate = WmiUtils.WmiDateToDate(value("DriverDate")),
        PnpSignedDriverUni = new PnpSignedDriverUni { DeviceName = value("DeviceName"), Description = value("Description"), Manufacturer = value("Manufacturer"),
            DriverProviderName = value("DriverProviderName"), InfName = value("InfName") }
    };

    public static PrinterDriver ToPrinterDriver(Func<string, string> value) => new PrinterDriver
    {
        PrinterDriverUni = new PrinterDriverUni { Name = value("Name"), SupportedPlatform = value("SupportedPlatform") },
        DriverPath = value("DriverPath"), ConfigFile = value("ConfigFile"), Version = value("Version")
    };

    public List<SystemDriver> ScanSystemDrivers(object scanningTarget) =>
        Query((WmiScanningTarget)scanningTarget, SystemDriverQuery).Select(row => ToSystemDriver(name => Text(row, name))).ToList();

    public List<SystemDriverPnpEntity> ScanSystemDriverPnPEntities(object scanningTarget) =>
        Query((WmiScanningTarget)scanningTarget, "SELECT Name, DeviceID, Service, Manufacturer FROM Win32_PnPEntity WHERE Service IS NOT NULL")
            .Select(row => new SystemDriverPnpEntity { Name = Text(row, "Name"), DeviceId = Text(row, "DeviceID"), Service = Text(row, "Service"), Manufacturer = Text(row, "Manufacturer") })
            .ToList();

    public List<PnpSignedDriver> ScanPnpSignedDrivers(WmiScanningTarget target) =>
        Query(target, PnpSignedDriverQuery).Select(row => ToPnpSignedDriver(name => Text(row, name))).ToList();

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
    public List<PrinterDriver> ScanPrinterDriverCompletelyAndSaveLinkedDevices(WmiScanningTarget target, IScanningAsset asset)
    {
        var drivers = Query(target, PrinterDriverQuery).Select(row => ToPrinterDriver(name => Text(row, name))).ToList();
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

    /// <summary>The drivers of an agent or push scan (XmlDriverDataExtractor): each section it carries replaces the asset's earlier rows of it
    /// (the printers using a printer driver are not in the scan: their rows stay).</summary>
    public void SaveWindowsDriverDataRetrievedFromXml(IScanningAsset myScanningAsset, WindowsDriverData driverData, object arg2)
    {
        if (driverData.SystemDrivers != null)
        {
            RemoveOldSystemDriversByAssetId(myScanningAsset.AssetIdNumeric);
            SaveSystemDrivers(driverData.SystemDrivers, myScanningAsset);
        }
        if (driverData.PnpSignedDrivers != null)
        {
            RemoveOldPnpSignedDriversByAssetId(myScanningAsset.AssetIdNumeric);
            SavePnpSignedDrivers(driverData.PnpSignedDrivers, myScanningAsset);
        }
        if (driverData.PrinterDrivers != null)
        {
            RemoveOldPrinterDriversByAssetId(myScanningAsset.AssetIdNumeric);
            SavePrinterDrivers(driverData.PrinterDrivers, myScanningAsset);
        }
    }

    private static System.Data.IDbDataParameter P(string name, object value) => DB.Instance.NewDBParameter(name, value ?? DBNull.Value);
}
