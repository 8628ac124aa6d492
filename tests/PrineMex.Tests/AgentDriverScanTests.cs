using System.Security.Cryptography.X509Certificates;
using System.Text.Json.Nodes;
using Xunit;
using static PrineMex.Tests.ServiceStartTests;

namespace PrineMex.Tests;

/// <summary>
/// The agent's Windows scan (084, AgentWindowsScanTests' round on its own database) with its drivers (WMI of the stand-in computer
/// stubs/System.Management/samples/winlab01.json) and this machine's local computer certificates, saved by the agent queue's
/// PushScanningService past its licence check (the API turns an unlicensed agent away: AgentTests).
/// </summary>
[Collection("PrineMex in-process")]
public class AgentDriverScanTests
{
    private const string Db = "miletra_agd_test";
    private static readonly object Wiring = SavePipelineTests.WireOwn(Db);

    public AgentDriverScanTests()
    {
        Assert.NotNull(Wiring);
        Sql(Db, "UPDATE TsysWaittime SET Mode = 0 WHERE CFGname = 'PNPSIGNEDDRIVERS'");
        AgentWindowsScanTests.Setup(Db);
    }

    private static string Drivers(string table, string columns) => Sql(Db, $"SELECT {columns} FROM {table} WHERE AssetID = 61 ORDER BY 1");

    // the system, signed PnP and printer drivers and the certificates of the local computer's stores saved to the computer's asset (a row
    // per store a certificate is in); the next round, one driver fewer, replaces the rows
    [Fact]
    public void A_windows_agent_round_saves_the_computers_drivers_and_certificates_and_the_next_round_replaces_them()
    {
        AgentWindowsScanTests.Round(AgentWindowsScanTests.Sample("winlab01.json"), Db);
        Assert.Equal("disk\tDisk Driver\tKernel Driver\tBoot\tRunning\nlabnet\tLab Ethernet Adapter\tKernel Driver\tManual\tRunning",
            Drivers("tblSystemDriver", "Name, DisplayName, ServiceType, StartMode, State"));
        Assert.Equal(@"PCI\\VEN_8086&DEV_15B8\\3&11583659&0&FE	Lab Ethernet	LabVendor	12.18.9.7	2023-05-15 00:00:00	oem7.inf",
            Drivers("tblPnpSignedDriver", "DeviceID, DeviceName, DriverProviderName, DriverVersion, DriverDate, InfName"));
        Assert.Equal("Lab Laser PCL6,3,Windows x64\tWindows x64\t3", Drivers("tblPrinterDriver", "Name, SupportedPlatform, Version"));
        using var root = new X509Store(StoreName.Root, StoreLocation.LocalMachine);
        root.Open(OpenFlags.ReadOnly);
        var certificate = root.Certificates[0];
        Assert.Equal($"{certificate.Issuer}\t{certificate.NotAfter:yyyy-MM-dd HH:mm:ss}\t0\t0", Sql(Db, "SELECT Issuer, NotAfter, HasPrivateKey, Archived FROM tblCertificate " +
            $"WHERE AssetID = 61 AND Thumbprint = '{certificate.Thumbprint}' AND Folder = 'LocalMachine\\\\Root'"));
        Assert.Equal($"{root.Certificates.Count}", Sql(Db, "SELECT COUNT(*) FROM tblCertificate WHERE AssetID = 61 AND Folder = 'LocalMachine\\\\Root'"));

        var computer = JsonNode.Parse(File.ReadAllText(AgentWindowsScanTests.Sample("winlab01.json")))!;
        computer["Namespaces"]!["root\\cimv2"]!["Win32_SystemDriver"]!.AsArray().RemoveAt(1);
        var file = Path.Combine(Directory.CreateTempSubdirectory("agd").FullName, "one-driver.json");
        File.WriteAllText(file, computer.ToJsonString());
        AgentWindowsScanTests.Round(file, Db);
        Assert.Equal("disk", Drivers("tblSystemDriver", "Name"));
        Assert.Equal("1\t1", Sql(Db, "SELECT (SELECT COUNT(*) FROM tblPnpSignedDriver WHERE AssetID = 61), (SELECT COUNT(*) FROM tblPrinterDriver WHERE AssetID = 61)"));
        Assert.Equal($"{root.Certificates.Count}", Sql(Db, "SELECT COUNT(*) FROM tblCertificate WHERE AssetID = 61 AND Folder = 'LocalMachine\\\\Root'"));
    }

    // a driver section the scan configuration leaves out (its mode disabled) keeps the asset's rows of it; the others are saved
    [Fact]
    public void A_driver_section_the_scan_configuration_disables_is_not_saved()
    {
        Sql(Db, "DELETE FROM tblPnpSignedDriver WHERE AssetID = 61; DELETE FROM tblSystemDriver WHERE AssetID = 61;" +
                "INSERT INTO tblPnpSignedDriver (AssetID, DeviceID) VALUES (61, 'earlier');" +
                "INSERT INTO TsysWaittime (CFGCode, CFGname, Mode) SELECT COALESCE(MAX(CFGCode), 0) + 1, 'PNPSIGNEDDRIVERS', 1 FROM TsysWaittime ON DUPLICATE KEY UPDATE Mode = 1");
        SavePipelineTests.Use(Db);
        AgentWindowsScanTests.Round(AgentWindowsScanTests.Sample("winlab01.json"), Db);
        Assert.Equal("earlier", Drivers("tblPnpSignedDriver", "DeviceID"));
        Assert.Equal("disk\nlabnet", Drivers("tblSystemDriver", "Name"));
    }
}
