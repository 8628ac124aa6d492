using System.Reflection;
using PrineMex;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Scanning;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Credentials;
using Xunit;
using static PrineMex.Tests.ServiceStartTests;

namespace PrineMex.Tests;

/// <summary>
/// The dispatch job's SSH scan of a Linux computer (IpScanner.ScanSshPort → DeviceScanHelpers.ProbeSshByFingerprintAndLookupCredentials,
/// then ProcessAsset's save) against sshd on 127.0.0.1:22 with the test user of .ci/services/70-sensor.sh. Without a licence
/// ScanIpAddress ends at its asset-creation check before any probe, so these tests begin behind it: they call ScanSshPort and
/// ProcessAsset as ScanIpAddress does after its probes, for an asset an earlier scan stored, on the service's own DI wiring.
/// </summary>
[Collection("PrineMex in-process")]
public class LinuxSshScanTests
{
    private const string Db = "miletra_svc3_test";
    private static readonly object Wiring = Wire();

    public LinuxSshScanTests() { Assert.NotNull(Wiring); SavePipelineTests.Use(Db); }

    // the service's wiring (SavePipelineTests') on a database of this class, as XenServerScanTests: the wiring first, so that its
    // start does not point the service at its own database after this class's
    private static object Wire() => SavePipelineTests.WireOwn(Db);

    /// <summary>The computer at 127.0.0.1 with one SSH credential (a tsysCredentials row of the SSH type, 3) of this password.</summary>
    private static ScanningAsset ScanSsh(int credId, string password)
    {
        Sql(Db, $"DELETE FROM tsysCredentials WHERE CredID = {credId}; INSERT INTO tsysCredentials (CredID, Credname, Credtype, Username, Password) VALUES ({credId}, 'ssh{credId}', 3, 'sensortest', '{password}')");
        var asset = DiContainer.GetInstance<Miletra.Scanning.IAssetFactory>().Create();
        asset.IpAddress = "127.0.0.1";
        asset.AssetUnique = "linux-asset";
        asset.AssetType = AssetTypes.Linux;
        asset.ScannedBy = ScannedBy.IpScan;
        asset.PortScanner = new PrineMex.Utilities.IpScanning.PortScanner(asset.IpAddress, 2);
        var row = PrineMex.DL.Infrastructure.DB.Instance.ExecuteDataset($"SELECT * FROM tsysCredentials WHERE CredID = {credId}").Rows[0];
        asset.Credentials.Add([new Credential(row)]);
        using var connection = PrineMex.DL.Infrastructure.DB.Instance.NewDbConnection();
        PrineMex.DL.Infrastructure.DB.Instance.OpenConn(connection);
        typeof(IpScanner).GetMethod("ScanSshPort", BindingFlags.NonPublic | BindingFlags.Static)!.Invoke(null, [asset, connection, 22]);
        return asset;
    }

    [Fact]
    public void A_wrong_password_logs_in_nowhere_and_records_the_credential_tried()
    {
        var asset = ScanSsh(72, "wrong");

        Assert.False(asset.SSH);
        Assert.StartsWith("SSH-2.0-OpenSSH", asset.SSHServer);
        Assert.Null(asset.LinuxScanResult);
        var error = Assert.Single(asset.AssetErrors);
        Assert.Equal((AssetErrorType.AuthFail, "Could not login via SSH with credentials ssh72 - sensortest"), (error.Errortype, error.ErrorText));
    }

    [Fact]
    public void A_scan_of_127_0_0_1_logs_in_and_saves_the_system_packages_disks_interfaces_and_hardware()
    {
        // the computer as an earlier scan stored it (a new asset is created only past the licence check), with a HAL volume and
        // the BIOS an earlier scan found
        Sql(Db, $"DELETE FROM tblAssets WHERE AssetID = 70; INSERT INTO tblAssets (AssetID, AssetUnique, AssetName, IPAddress, AssetType) VALUES (70, 'linux-asset', 'linux', '127.0.0.1', {(int)AssetTypes.Linux})");
        Sql(Db, "DELETE FROM tblLinuxVolumes WHERE AssetID = 70; INSERT INTO tblLinuxVolumes (AssetID, Type, Label) VALUES (70, 'ext4', 'earlier');" +
                "DELETE FROM tblLinuxBios WHERE AssetID = 70; INSERT INTO tblLinuxBios (AssetID, Vendor, Version) VALUES (70, 'SeaBIOS', '1.16')");
        var asset = ScanSsh(71, "sensortest");
        Assert.True(asset.SSH);
        Assert.Empty(asset.AssetErrors);
        using var connection = PrineMex.DL.Infrastructure.DB.Instance.NewDbConnection();
        PrineMex.DL.Infrastructure.DB.Instance.OpenConn(connection);
        IpScanner.ProcessAsset(asset, connection, DiContainer.GetInstance<PrineMex.Utilities.IDateTimeService>(), false, false,
            new Dictionary<AssetField, AssetChangeSource>(), new Miletra.PassiveScanning.Domain.FingerPrintCollection());

        Assert.Equal("70", asset.AssetID);
        var os = File.ReadLines("/etc/os-release").First(l => l.StartsWith("ID=")).Substring(3).Trim('"');
        Assert.StartsWith($"{Environment.MachineName}\tLinux\t{os} ", Sql(Db, "SELECT NetworkNodeHostname, KernelName, OSRelease FROM tblLinuxSystem WHERE AssetID = 70"));
        Assert.Equal("1", Sql(Db, "SELECT COUNT(*) FROM tblLinuxSoftware l JOIN tblSoftwareUni u ON u.SoftID = l.SoftwareUniID WHERE l.AssetID = 70 AND u.softwareName = 'openssh-server'"));
        Assert.Equal("1", Sql(Db, "SELECT COUNT(*) FROM tblLinuxHardDisks WHERE AssetID = 70 AND MountedOn = '/'"));
        Assert.Equal("1", Sql(Db, "SELECT COUNT(*) FROM tblLinuxNetworkDetection WHERE AssetID = 70 AND Name = 'lo' AND Ipv4 LIKE '127.0.0.1%'"));
        Assert.Matches(@"^[1-9]\d*\t[1-9]\d*\t\S", Sql(Db, "SELECT Memory, NrProcessors, Processor FROM tblAssets WHERE AssetID = 70"));
        // an interface with a default route (`ip route`: "default via GW dev IF") keeps its gateway
        var route = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("ip", "route") { RedirectStandardOutput = true })!.StandardOutput.ReadToEnd().Split('\n').First(l => l.StartsWith("default via ")).Split(' ');
        Assert.Equal(route[2], Sql(Db, $"SELECT Gateway FROM tblLinuxNetworkDetection WHERE AssetID = 70 AND Name = '{route[4]}'"));
        // the PCI cards as lspci lists them to the user (each with its slot as device id; this machine has no display or audio
        // controller); no HAL here, so no volumes; the test user has no sudo, so dmidecode's sections are not read and the
        // SMBIOS tables keep what the earlier scan found
        var lspci = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("lspci", "-vmmnn") { RedirectStandardOutput = true })!.StandardOutput.ReadToEnd();
        var cards = Sql(Db, "SELECT DeviceID, Manufacturer, Type FROM tblLinuxPciCards WHERE AssetID = 70").Split('\n', StringSplitOptions.RemoveEmptyEntries);
        Assert.NotEmpty(cards);
        Assert.All(cards, c => Assert.All(c.Split('\t'), field => Assert.Contains(field, lspci)));
        Assert.Equal("0\t0\t0", Sql(Db, "SELECT (SELECT COUNT(*) FROM tblLinuxVolumes WHERE AssetID = 70), (SELECT COUNT(*) FROM tblLinuxGraphicsCards WHERE AssetID = 70), (SELECT COUNT(*) FROM tblLinuxSoundCards WHERE AssetID = 70)"));
        Assert.Equal("SeaBIOS\t1.16", Sql(Db, "SELECT Vendor, Version FROM tblLinuxBios WHERE AssetID = 70"));
        Assert.Equal("", Sql(Db, "SELECT Errortext FROM tblerrors WHERE AssetID = 70"));
    }

    /// <summary>
    /// The SMBIOS sections of an SSH scan where the user may run dmidecode with sudo (the test user may not, and this machine has no
    /// DMI tables: the asset as ScanLinuxOverSsh leaves it, with the sections given, saved through ProcessAsset): saved under their
    /// tables' columns, and the asset's processors counted from the populated SMBIOS sockets.
    /// </summary>
    [Fact]
    public void A_scan_with_smbios_sections_saves_them_and_counts_the_populated_processor_sockets()
    {
        Sql(Db, $"DELETE FROM tblAssets WHERE AssetID = 76; INSERT INTO tblAssets (AssetID, AssetUnique, AssetName, IPAddress, AssetType) VALUES (76, 'linux-smbios', 'linux', '192.0.2.76', {(int)AssetTypes.Linux})");
        var asset = DiContainer.GetInstance<Miletra.Scanning.IAssetFactory>().Create();
        asset.AssetUnique = "linux-smbios";
        asset.AssetType = AssetTypes.Linux;
        asset.ScannedBy = ScannedBy.IpScan;
        asset.IpAddress = "192.0.2.76";
        asset.PortScanner = new PrineMex.Utilities.IpScanning.PortScanner(asset.IpAddress, 2);
        asset.SSH = true;
        PrineMex.Domain.Linux.LinuxProcessor Socket(string socket, string id, string status) => new() { Socket = socket, ID = id, Status = status, Manufacturer = id == null ? null : "Intel(R) Corporation", Version = new string('x', 200) };
        asset.LinuxScanResult = new PrineMex.Domain.Mac.LinuxScanResult
        {
            System = new PrineMex.Domain.Mac.LinuxSystemInfo { NetworkNodeHostname = "smbios-host", KernelName = "Linux", TotalMemory = "2048 MB", CpuCount = 4 },
            NetworkDetection = [new PrineMex.Domain.Linux.LinuxNetworkDetection { Name = "eth0", Ip4 = "192.0.2.76", Mac = "52:54:00:12:34:56" }],
            Bios = new PrineMex.Domain.Linux.LinuxBios { Vendor = "SeaBIOS", Version = "1.16.2-debian-1.16.2-1", ReleaseDate = "04/01/2014", RomSize = "64 kB" },
            Baseboard = new PrineMex.Domain.Linux.LinuxBaseboard { Manufacturer = "QEMU", ProductName = "Standard PC (Q35 + ICH9, 2009)" },
            MemoryDevices = [new PrineMex.Domain.Linux.LinuxMemoryDevice { Locator = "DIMM 0", Size = "2 GB", Type = "RAM" }, new PrineMex.Domain.Linux.LinuxMemoryDevice { Locator = "DIMM 1" }],
            Processors = [Socket("CPU 0", "A7 06 0A 00 FF FB 8B 1F", "Populated, Enabled"), Socket("CPU 1", "A7 06 0A 00 FF FB 8B 1F", "Populated, Enabled"), Socket("CPU 2", null, "Unpopulated")],
        };
        using var connection = PrineMex.DL.Infrastructure.DB.Instance.NewDbConnection();
        PrineMex.DL.Infrastructure.DB.Instance.OpenConn(connection);
        IpScanner.ProcessAsset(asset, connection, DiContainer.GetInstance<PrineMex.Utilities.IDateTimeService>(), false, false,
            new Dictionary<AssetField, AssetChangeSource>(), new Miletra.PassiveScanning.Domain.FingerPrintCollection());

        Assert.Equal("76", asset.AssetID);
        Assert.Equal("SeaBIOS\t1.16.2-debian-1.16.2-1\t04/01/2014\t64 kB\t2014-04-01", Sql(Db, "SELECT Vendor, Version, ReleaseDate, RomSize, DATE(ReleaseDateUtc) FROM tblLinuxBios WHERE AssetID = 76"));
        Assert.Equal("QEMU\tStandard PC (Q35 + ICH9, 2009)", Sql(Db, "SELECT Manufacturer, ProductName FROM tblLinuxBaseBoard WHERE AssetID = 76"));
        // a device with no value but its locator is kept (its locator is a value); a processor's version has the wider column
        Assert.Equal("DIMM 0\t2 GB\nDIMM 1\tNULL", Sql(Db, "SELECT Locator, IFNULL(Size, 'NULL') FROM tblLinuxMemoryDevices WHERE AssetID = 76 ORDER BY Locator"));
        Assert.Equal("CPU 0\tA7 06 0A 00 FF FB 8B 1F\t200\nCPU 1\tA7 06 0A 00 FF FB 8B 1F\t200\nCPU 2\tNULL\t200", Sql(Db, "SELECT Socket, IFNULL(Id, 'NULL'), LENGTH(Version) FROM tblLinuxProcessors WHERE AssetID = 76 ORDER BY Socket"));
        Assert.Equal("2", Sql(Db, "SELECT NrProcessors FROM tblAssets WHERE AssetID = 76"));
        Assert.Equal("0", Sql(Db, "SELECT COUNT(*) FROM tblLinuxEnclosure WHERE AssetID = 76"));
    }

    /// <summary>
    /// The SSH scan's SMBIOS rule (ScanLinuxOverSsh on the session's data source): dmidecode, found on the user's path, is run with
    /// sudo for each section only when sudo works for the user; without it no section is asked for. This machine has no DMI
    /// tables, so the host is a scripted session answering with a QEMU guest's dmidecode output.
    /// </summary>
    [Fact]
    public void The_ssh_scan_reads_the_smbios_sections_with_dmidecode_only_where_sudo_works()
    {
        Assert.NotNull(Wiring);
        var withSudo = new ScriptedHost(sudo: true);
        var asset = DiContainer.GetInstance<Miletra.Scanning.IAssetFactory>().Create();
        DeviceScanHelpers.ScanLinuxOverSsh(asset, withSudo);

        var scan = asset.LinuxScanResult;
        Assert.Equal(("SeaBIOS", "1.16.2-debian-1.16.2-1", "04/01/2014", "64 kB"), (scan.Bios.Vendor, scan.Bios.Version, scan.Bios.ReleaseDate, scan.Bios.RomSize));
        Assert.Equal(("QEMU", "QEMU-0001"), (scan.System.Manufacturer, scan.System.Serial));
        var dimm = Assert.Single(scan.MemoryDevices);
        Assert.Equal(("DIMM 0", "2 GB", "RAM"), (dimm.Locator, dimm.Size, dimm.Type));
        var cpu = Assert.Single(scan.Processors);
        Assert.Equal(("CPU 0", "QEMU", "Populated, Enabled"), (cpu.Socket, cpu.Manufacturer, cpu.Status));
        Assert.All(withSudo.Asked.Where(a => a.Command.StartsWith("/usr/sbin/dmidecode ")), a => Assert.True(a.Sudo));

        var withoutSudo = new ScriptedHost(sudo: false);
        DeviceScanHelpers.ScanLinuxOverSsh(asset, withoutSudo);
        Assert.Null(asset.LinuxScanResult.Bios);
        Assert.Null(asset.LinuxScanResult.MemoryDevices);
        Assert.DoesNotContain(withoutSudo.Asked, a => a.Command.StartsWith("/usr/sbin/dmidecode "));
    }

    private sealed class ScriptedHost(bool sudo) : PrineMex.Utilities.DataSource.IDataSource
    {
        public readonly List<(string Command, bool Sudo)> Asked = [];

        public (string Output, int? StatusCode) RunCommand(string command, bool asSudo)
        {
            Asked.Add((command, asSudo));
            if (command == "sudo -n true") return ("", sudo ? 0 : 1);
            if (command == "command -v dmidecode") return ("/usr/sbin/dmidecode\n", 0);
            var dmi = command switch
            {
                "/usr/sbin/dmidecode --type 0" => "# dmidecode 3.4\nSMBIOS 2.8 present.\n\nHandle 0x0000, DMI type 0, 24 bytes\nBIOS Information\n\tVendor: SeaBIOS\n" +
                                                 "\tVersion: 1.16.2-debian-1.16.2-1\n\tRelease Date: 04/01/2014\n\tAddress: 0xE8000\n\tRuntime Size: 96 kB\n\tROM Size: 64 kB\n",
                "/usr/sbin/dmidecode -t 1" => "Handle 0x0100, DMI type 1, 27 bytes\nSystem Information\n\tManufacturer: QEMU\n\tProduct Name: Standard PC (Q35 + ICH9, 2009)\n" +
                                             "\tVersion: pc-q35-8.2\n\tSerial Number: QEMU-0001\n",
                "/usr/sbin/dmidecode -t 17" => "Handle 0x1100, DMI type 17, 40 bytes\nMemory Device\n\tArray Handle: 0x1000\n\tTotal Width: Unknown\n\tData Width: Unknown\n" +
                                              "\tSize: 2 GB\n\tForm Factor: DIMM\n\tSet: None\n\tLocator: DIMM 0\n\tBank Locator: Not Specified\n\tType: RAM\n\tType Detail: Other\n" +
                                              "\tSpeed: Unknown\n\tManufacturer: QEMU\n\tSerial Number: Not Specified\n",
                "/usr/sbin/dmidecode -t 4" => "Handle 0x0400, DMI type 4, 48 bytes\nProcessor Information\n\tSocket Designation: CPU 0\n\tType: Central Processor\n" +
                                             "\tFamily: Other\n\tManufacturer: QEMU\n\tID: A7 06 0A 00 FF FB 8B 1F\n\tVersion: pc-q35-8.2\n\tVoltage: Unknown\n" +
                                             "\tExternal Clock: Unknown\n\tMax Speed: 2000 MHz\n\tCurrent Speed: 2000 MHz\n\tStatus: Populated, Enabled\n" +
                                             "\tSerial Number: Not Specified\n",
                _ => null,
            };
            return dmi != null && asSudo && sudo ? (dmi, 0) : ("", 127);
        }
    }

    /// <summary>
    /// The rescan queue's performance scan of a Linux computer over SSH (AssetRescanService.PerformLinuxPerformanceScan →
    /// PerformanceCountersManager.Scan/Save). ScanAssetById returns at its licence check first, so this begins behind it, with
    /// the asset as ScanAssetById loads it and the counters a target asks for (CPU, memory, network read).
    /// </summary>
    [Fact]
    public void A_performance_scan_over_ssh_saves_the_counters_asked_for_and_the_last_performance_scan()
    {
        Sql(Db, $"DELETE FROM tblAssets WHERE AssetID = 73; INSERT INTO tblAssets (AssetID, AssetUnique, AssetName, IPAddress, AssetType) VALUES (73, 'linux-perf', 'linux', '127.0.0.1', {(int)AssetTypes.Linux})");
        Sql(Db, "DELETE FROM tsysCredentials WHERE CredID = 74; INSERT INTO tsysCredentials (CredID, Credname, Credtype, Username, Password) VALUES (74, 'ssh74', 3, 'sensortest', 'sensortest')");
        var asset = DiContainer.GetInstance<Miletra.Scanning.IAssetFactory>().Create();
        asset.AssetID = "73";
        asset.AssetUnique = "linux-perf";
        asset.IpAddress = "127.0.0.1";
        asset.PerformanceMetrics = PerformanceMetrics.Cpu | PerformanceMetrics.Memory | PerformanceMetrics.NetworkRead;
        asset.Credentials.Add([new Credential(PrineMex.DL.Infrastructure.DB.Instance.ExecuteDataset("SELECT * FROM tsysCredentials WHERE CredID = 74").Rows[0])]);
        using var connection = PrineMex.DL.Infrastructure.DB.Instance.NewDbConnection();
        PrineMex.DL.Infrastructure.DB.Instance.OpenConn(connection);

        typeof(AssetRescanService).GetMethod("PerformLinuxPerformanceScan", BindingFlags.NonPublic | BindingFlags.Static)!.Invoke(null, [asset, connection]);

        var counters = Sql(Db, "SELECT c.MetricType, c.Identifier, c.Value FROM tblPerformanceCounters c JOIN tblPerformanceCountersScan s ON s.Id = c.ScanId WHERE s.AssetId = 73 ORDER BY c.MetricType, c.Identifier")
            .Split('\n').Select(l => l.Split('\t')).ToList();
        Assert.Equal(["1", "2", "16"], counters.Select(c => c[0]).Distinct());
        Assert.All(counters.Where(c => c[0] != "16"), c => Assert.Equal("Total", c[1]));
        Assert.InRange(double.Parse(counters.Single(c => c[0] == "2")[2], System.Globalization.CultureInfo.InvariantCulture), 0.01, 100);
        Assert.Contains(counters, c => c[0] == "16" && c[1] == "lo");
        Assert.Equal("1", Sql(Db, "SELECT COUNT(*) FROM tblAssets WHERE AssetID = 73 AND LastPerformanceScan IS NOT NULL AND Lastseen = LastPerformanceScan"));
    }
}
