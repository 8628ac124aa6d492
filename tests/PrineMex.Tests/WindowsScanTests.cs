using System.Data;
using System.Reflection;
using Microsoft.Extensions.DependencyInjection;
using PrineMex;
using PrineMex.Config;
using PrineMex.Domain.Scanning;
using PrineMex.Utilities.BaseClasses;
using Xunit;
using static PrineMex.Tests.ServiceStartTests;

namespace PrineMex.Tests;

/// <summary>
/// The Windows computer scan (ComputerScanner.ScanOneComputer) of a computer the dispatch job takes from the computer queue, on the
/// WMI stand-in's computer stubs/System.Management/samples/winlab01.json (reached as 127.0.0.1). Without a licence ScanOneComputer
/// ends at its asset-creation check (ShouldStopAssetCreation) before any WMI call, so these tests begin behind it: they run the
/// steps ScanOneComputer runs after that check (wait times, credentials, the normal scan, EndScanWin) on the service's own DI wiring, for a
/// computer that is an asset already (the check stops only the creation of new assets).
/// </summary>
[Collection("PrineMex in-process")] // the service's static DB and configuration: one in-process scan test at a time
public class WindowsScanTests
{
    public WindowsScanTests() { Assert.NotNull(Wiring); SavePipelineTests.Use(Db); }

    // one database for the in-process scan tests: the connection string is read once per process (ConfigurationManager)
    private const string Db = "miletra_test_windows";
    private static readonly object Wiring = Wire();
    private static Exception? Error;

    private static object Wire()
    {
        var connectionString = $"Data Source=127.0.0.1,3306;Initial Catalog={Db};User ID=miletra;Password=miletra";
        var config = Path.Combine(Path.GetTempPath(), $"prinemex-win-{Guid.NewGuid():N}.config");
        File.WriteAllText(config, $"<?xml version=\"1.0\"?><configuration><connectionStrings><add name=\"miletra\" connectionString=\"{connectionString}\" /></connectionStrings></configuration>");
        AppDomain.CurrentDomain.SetData("APP_CONFIG_FILE", config);
        var root = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "db", "create.sh"))) root = Path.GetDirectoryName(root)!;
        Environment.SetEnvironmentVariable("MILETRA_WMI_DIR", Path.Combine(root, "stubs", "System.Management", "samples"));
        using (var p = System.Diagnostics.Process.Start("bash", [Path.Combine(root, "db", "create.sh"), Db])) p.WaitForExit();
        // two Windows credentials for the computer's address, the wrong one first
        Sql(Db, "INSERT INTO tsysCredentials (CredID, Credname, Credtype, Username, Password) VALUES (1, 'lab wrong', 1, 'labadmin', 'nope'), (2, 'lab admin', 1, 'labadmin', 'Lab-Pass1');" +
                "INSERT INTO tsysUniqueIpCredentials (IpAddress, CredID, Priority) VALUES ('127.0.0.1', 1, 0), ('127.0.0.1', 2, 1);" +
                // this scanning server as the start registers it; the computer is an asset already (without a licence no new one is made)
                "INSERT INTO tblAssets (AssetUnique, AssetName, Assettype, Lastseen) VALUES ('WORKGROUP\\\\WINLAB01\\\\', 'WINLAB01', -1, NOW() - INTERVAL 1 DAY);" +
                $"INSERT INTO tsysASServers (ServerName, Version) VALUES ('{ThisServer}', '1.0.0.0');" +
                // custom scanning: two files (one the computer lacks) and two registry values (one it lacks)
                "INSERT INTO tsysFiles (Filename) VALUES ('C:\\\\Windows\\\\System32\\\\notepad.exe'), ('C:\\\\Windows\\\\System32\\\\nolab.exe');" +
                "INSERT INTO tsysRegistry (Rootkey, Regpath, Regvalue) VALUES ('HKEY_LOCAL_MACHINE', 'SOFTWARE\\\\Lab\\\\Agent', 'Version'), ('HKEY_LOCAL_MACHINE', 'SOFTWARE\\\\Lab\\\\Agent', 'Missing')");
        var services = new ServiceCollection();
        DiContainer.Initialize(services);
        DiContainer.SetServiceProvider(services.BuildServiceProvider());
        ServiceStart.ScanConfig = DiContainer.GetInstance<ScanConfiguration>();
        ServiceStart.ScanConfig.ThisServer = ThisServer;
        // the start's licence cache: no licence is found, the checks behind it stay in force
        ServiceStart.ScanConfig.LicenseCache = ServiceStart.ScanConfig.BuildLicenseCache();
        PrineMex.DL.Infrastructure.DB.Instance.ConnectionString = PrineMex.DL.Infrastructure.DB.EnrichConnectionString(connectionString);
        // the start's seeding of the scan sections (TsysWaittime), then the configuration refresh that reads them
        using (var connection = PrineMex.DL.Infrastructure.DB.Instance.NewDbConnection()) DiContainer.GetInstance<IAssetCleanup>().ClearStaleData(connection);
        ServiceStart.ScanConfig.Refresh(PrineMex.DL.Infrastructure.DB.Instance, DiContainer.GetInstance<PrineMex.Utilities.IDateTimeService>());
        PrineMex.Utilities.DateSources.DateTimeServiceHelper.SetInstance(DiContainer.GetInstance<PrineMex.Utilities.IDateTimeService>());
        return ServiceStart.ScanConfig;
    }

    /// <summary>ScanOneComputer past its licence check, on a computer queued by name and address as the asset group / IP scans queue it.</summary>
    private static ScanningAsset Scan(string name, string ip)
    {
        Assert.NotNull(Wiring);
        var asset = DiContainer.GetInstance<Miletra.Scanning.IAssetFactory>().Create();
        asset.AssetName = name;
        asset.AssetUnique = name;
        asset.IpAddress = asset.OldIpAddress = ip;
        asset.ScanMethod = ScanMethod.ByAssetID;
        asset.LoggedOn = DateTime.Now;
        var scanner = (ComputerScanner)DiContainer.GetInstance<PrineMex.Interfaces.IComputerScanning>();
        asset.TblWaitTime = ServiceStart.ScanConfig.TsysWaitTime.GetData().ToDictionary(p => p.ItemName, p => p, StringComparer.OrdinalIgnoreCase);
        asset.Credentials.AddAll(ServiceStart.ScanConfig.CredentialManager.GetAllCredentialsForAsset(asset, asset.OldIpAddress, false));
        using var connection = PrineMex.DL.Infrastructure.DB.Instance.NewDbConnection();
        PrineMex.DL.Infrastructure.DB.Instance.OpenConn(connection);
        asset.WmiInfo.Options = new System.Management.ConnectionOptions { Timeout = PrineMex.Interfaces.ScanUtils.GetWmiConnectTimeoutFromSettingsOrDefaultTo1Minute() };
        // an error ends the scan as ScanOneComputer's catch does; EndScanWin runs after it
        try { typeof(ComputerScanner).GetMethod("RunNormalScan", BindingFlags.NonPublic | BindingFlags.Instance)!.Invoke(scanner, [asset, connection]); }
        catch (TargetInvocationException e) { Error = e.InnerException; }
        typeof(ComputerScanner).GetMethod("EndScanWin", BindingFlags.NonPublic | BindingFlags.Instance)!.Invoke(scanner, [asset]);
        return asset;
    }

    [Fact]
    public void A_queued_windows_computer_is_reached_with_its_working_credential_and_its_sections_are_saved()
    {
        var asset = Scan("WINLAB01", "127.0.0.1");
        // the wrong credential is refused, the second one connects; the computer's Win32_ComputerSystem names it and its workgroup
        Assert.Equal("127.0.0.1", asset.ScanDestination);
        Assert.Equal("WINLAB01\tWORKGROUP/WINLAB01/\tWORKGROUP\t127.0.0.1\t10.0.19045",
            Sql(Db, "SELECT AssetName, REPLACE(AssetUnique, '\\\\', '/'), Domain, IPAddress, OScode FROM tblAssets"));
        // the computer system section's row, and the asset's maker and model from it (a property without a column ended the section)
        Assert.Equal("Lab PC 3000\t17179869184\tLabVendor\tLab PC 3000",
            Sql(Db, "SELECT s.Model, s.TotalPhysicalMemory, c.Manufacturer, c.Model FROM tblComputersystem s JOIN tblAssetCustom c ON c.AssetID = s.AssetID"));
        // the SKU from root\wmi's MS_SystemInformation, read on a scope of its own (ManagementScopeDisposer)
        Assert.Equal("LAB-PC-3000", Sql(Db, "SELECT SystemSKU FROM tblAssetCustom"));
        // .NET versions from the NDP keys (v3.5 directly, v4 under Full), keyboards and their layouts from the registry
        Assert.Equal("3.5.30729.4926\t1\tNULL\n4.8.04084\tNULL\t528372", Sql(Db, "SELECT Version, ServicePack, ReleaseNumber FROM tblDotNet ORDER BY Version"));
        Assert.Equal("00000407\tGerman\tKBDGR\n00000409\tUS\tKBDUS", Sql(Db, "SELECT Identifier, DisplayName, FileName FROM tblKeyboardLayout ORDER BY Identifier"));
        // the uninstall entries (64- and 32-bit), the name without the version it ended in
        Assert.Equal("Lab Editor\t4.2.1\nLab Tool (32-bit)\t2.3\nLab Viewer\t1.0.7",
            Sql(Db, "SELECT u.softwareName, s.softwareVersion FROM tblSoftware s JOIN tblSoftwareUni u ON u.SoftID = s.softID ORDER BY u.softwareName"));
        // the error event; the information event is not kept (this server's EVinfo is off)
        Assert.Equal("Application\t1000\tApplication Error\tFaulting application name: labtool.exe",
            Sql(Db, "SELECT n.Logfile, n.Eventcode, s.Sourcename, m.Message FROM tblNtlog n JOIN tblNtlogSource s ON s.SourcenameID = n.SourcenameID JOIN tblNtlogMessage m ON m.MessageID = n.MessageID"));
        // custom scanning: the file found (CIM_DataFile) and the one not, the registry value there (the missing one is left out)
        Assert.Equal("c:/windows/system32/nolab.exe\t0\tNULL\tNULL\nc:/windows/system32/notepad.exe\t1\t10.0.19041.3570\t201216",
            Sql(Db, "SELECT REPLACE(FilePathfull, '\\\\', '/'), Found, FileVersion, Filesize FROM tblFileVersions ORDER BY FilePathfull"));
        Assert.Equal("HKEY_LOCAL_MACHINE/SOFTWARE/Lab/Agent\tVersion\t7.1.2", Sql(Db, "SELECT REPLACE(Regkey, '\\\\', '/'), Valuename, Value FROM tblRegistry"));
        // drivers are read with the first token credential only: the wrong one is refused, the section records it
        Assert.Equal("PNPSIGNEDDRIVERS\nSYSTEMDRIVERS", Sql(Db, "SELECT CFGname FROM tblerrors WHERE Errortext LIKE 'Access is denied%' ORDER BY CFGname"));
        // each section scanned is stamped; no cluster (the computer has no root\\MSCluster), no vPro AMT web interface
        Assert.Equal("EVENTLOG\nKEYBOARD\nSOFTWARE\nSYSTEMDRIVERS\nWINDOWSCLUSTER", Sql(Db, "SELECT w.CFGname FROM tsysLastscan l JOIN TsysWaittime w ON w.CFGCode = l.CFGcode " +
            "WHERE w.CFGname IN ('EVENTLOG', 'KEYBOARD', 'SOFTWARE', 'SYSTEMDRIVERS', 'WINDOWSCLUSTER', 'VPROAMT') ORDER BY w.CFGname"));
        Assert.Equal("0\t0", Sql(Db, "SELECT (SELECT COUNT(*) FROM tblWindowsClusterNode), (SELECT COUNT(*) FROM tblVproAMT)"));
        // the scan goes on until GeneratedExtensions.CheckQualifyAndExposeData (nothing in the first commit says what it checks or exposes)
        Assert.Contains("CheckQualifyAndExposeData", Error!.StackTrace);
    }

    [Fact]
    public void A_queued_computer_is_a_waiting_windows_scan_of_the_scanning_queue_until_the_dispatch_starts_it()
    {
        Assert.NotNull(Wiring);
        var progress = DiContainer.GetInstance<PrineMex.Helper.IScanProgressManager>();
        var asset = DiContainer.GetInstance<Miletra.Scanning.IAssetFactory>().Create();
        (asset.AssetName, asset.AssetUnique, asset.IpAddress, asset.ScanMethod) = ("WINLAB09", "WORKGROUP\\WINLAB09\\", "127.0.0.9", ScanMethod.ByAssetID);
        progress.AddComputerToQueue(asset, false);
        // the queue's states as the service status API numbers them and the console reads them: a Windows scan 1 waiting, 2 in process
        Assert.Equal("1", Sql(Db, $"SELECT scantype FROM tsysCurrentScans WHERE ScanID = {asset.ScanReference}"));
        progress.UpdateScan(asset.AssetUnique, asset.ScanReference, PrineMex.Domain.ScanProgressType.Queued);
        DiContainer.GetInstance<PrineMex.Domain.IScanProgress>().ProcessScanQueue(out _);
        Assert.Equal("2", Sql(Db, $"SELECT scantype FROM tsysCurrentScans WHERE ScanID = {asset.ScanReference}"));
    }

    [Fact]
    public void A_section_is_due_unless_switched_off_or_scanned_within_its_wait_days()
    {
        Assert.NotNull(Wiring);
        var asset = DiContainer.GetInstance<Miletra.Scanning.IAssetFactory>().Create();
        asset.TblWaitTime = ServiceStart.ScanConfig.TsysWaitTime.GetData().ToDictionary(p => p.ItemName, p => p, StringComparer.OrdinalIgnoreCase);
        asset.SectionLastScannedTimes = new() { [30] = new PrineMex.Domain.SectionLastScan { LastScan = DateTime.Now.AddDays(-3) },
            [56] = new PrineMex.Domain.SectionLastScan { LastScan = DateTime.Now.AddDays(-3) } };
        // KEYBOARD (30) waits 26 days, SOFTWARE (56) one; VPROAMT is off (mode 1); a section never scanned is due
        Assert.Equal((false, true, false, true), (asset.OkToScan("KEYBOARD"), asset.OkToScan("SOFTWARE"), asset.OkToScan("VPROAMT"), asset.OkToScan("BIOS")));
        asset.ForceFullRescan = true;
        Assert.Equal((true, false), (asset.OkToScan("KEYBOARD"), asset.OkToScan("VPROAMT")));
    }

    private static PrineMex.Utilities.Credentials.Credential Windows(int id, string name, string user, string password)
    {
        var table = new DataTable();
        foreach (var column in new[] { "CredID", "Credname", "Credtype", "Username", "Password", "Password2", "SSHKey", "ApiKey", "JsonKey" }) table.Columns.Add(column, typeof(object));
        return new PrineMex.Utilities.Credentials.Credential(table.Rows.Add(id, name, 1, user, password, DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value));
    }

    /// <summary>The IP scan's WMI probe of an address (CheckWMIAccessIP), with the credentials given.</summary>
    private static (bool, string) Probe(string ip, params PrineMex.Utilities.Credentials.Credential[] credentials)
    {
        Assert.NotNull(Wiring);
        var asset = DiContainer.GetInstance<Miletra.Scanning.IAssetFactory>().Create();
        asset.IpAddress = ip;
        asset.Credentials.Add(credentials.Cast<PrineMex.Utilities.Credentials.ICredential>().ToList());
        var scanner = (ComputerScanner)DiContainer.GetInstance<PrineMex.Interfaces.IComputerScanning>();
        var reached = scanner.CheckWMIAccessIP(asset, scanner.CheckWMIInitialAccessOK);
        return (reached, string.Join("; ", asset.AssetErrors.Select(e => e.Errortype + ": " + e.ErrorText)));
    }

    [Fact]
    public void The_wmi_probe_records_refused_credentials_and_an_address_no_computer_answers()
    {
        Assert.Equal((false, "WmiAccessDenied: lab wrong, other wrong"), Probe("127.0.0.1", Windows(1, "lab wrong", "labadmin", "nope"), Windows(3, "other wrong", "WINLAB01\\guest", "x")));
        // an unreachable address ends the tries at once; the last try records the (empty) list of refused credentials too
        Assert.Equal((false, "WmiUnavailable: 127.0.0.9; WmiAccessDenied: "), Probe("127.0.0.9", Windows(2, "lab admin", "labadmin", "Lab-Pass1")));
        var (reached, _) = Probe("127.0.0.1", Windows(1, "lab wrong", "labadmin", "nope"), Windows(2, "lab admin", "labadmin", "Lab-Pass1"));
        Assert.True(reached);
    }

    [Fact]
    public void A_computer_that_answers_the_first_ping_is_scanned_one_that_neither_answers_nor_has_a_dns_name_is_not()
    {
        Assert.NotNull(Wiring);
        var scanner = (ComputerScanner)DiContainer.GetInstance<PrineMex.Interfaces.IComputerScanning>();
        var firstPing = typeof(ComputerScanner).GetMethod("FirstPingComputer", BindingFlags.NonPublic | BindingFlags.Instance)!;
        bool Reached(string ip)
        {
            var asset = DiContainer.GetInstance<Miletra.Scanning.IAssetFactory>().Create();
            asset.IpAddress = ip;
            asset.PingTimeoutSeconds = 1;
            return (bool)firstPing.Invoke(scanner, [asset])!;
        }
        Assert.True(Reached("127.0.0.1"));
        Assert.False(Reached("192.0.2.10"));   // TEST-NET: no echo, no reverse name
    }
}
