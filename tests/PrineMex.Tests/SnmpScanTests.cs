using System.Configuration;
using System.Data;
using Microsoft.Extensions.DependencyInjection;
using PrineMex;
using PrineMex.Config;
using PrineMex.Domain.Scanning;
using PrineMex.Utilities.BaseClasses;
using Xunit;
using static PrineMex.Tests.ServiceStartTests;

namespace PrineMex.Tests;

/// <summary>
/// The dispatch job's SNMP scan (IpScanner.DoSnmpScanAndSetAssetType → IpScanner.ScanSnmp → the DI-registered SnmpScanner) on the
/// agents of .ci/services/62-snmpd.sh. Without a licence the dispatch job's ScanIpAddress ends at its asset-creation check before any
/// probe, so these tests begin behind it: they call the scan in-process, as ScanIpAddress does, on the service's own DI wiring.
/// </summary>
[Collection("PrineMex in-process")] // the service's static DB and configuration: one in-process scan test at a time
public class SnmpScanTests
{
    // SavePipelineTests' own wiring (run at its first use) points the database at its own: it is done before Use points it at this one
    public SnmpScanTests() { Assert.NotNull(Wiring); Assert.NotNull(SavePipelineTests.Wiring); SavePipelineTests.Use(Db); }

    // one database for the in-process scan tests: the connection string is read once per process (ConfigurationManager)
    private const string Db = "miletra_test_snmp";
    private const string Printer = "127.0.0.31", Ups = "127.0.0.32", V3Host = "127.0.0.33", Controller = "127.0.0.34";
    private static readonly object Wiring = Wire();

    private static object Wire()
    {
        // the service's connection string "miletra" (ConfigurationManager, read by the DI registration): this test's database
        var connectionString = $"Data Source=127.0.0.1,3306;Initial Catalog={Db};User ID=miletra;Password=miletra";
        var config = Path.Combine(Path.GetTempPath(), $"prinemex-snmp-{Guid.NewGuid():N}.config");
        File.WriteAllText(config, $"<?xml version=\"1.0\"?><configuration><connectionStrings><add name=\"miletra\" connectionString=\"{connectionString}\" /></connectionStrings></configuration>");
        AppDomain.CurrentDomain.SetData("APP_CONFIG_FILE", config);
        using (var p = System.Diagnostics.Process.Start("bash", [Path.Combine(RepoRoot(), "db", "create.sh"), Db])) p.WaitForExit();
        var services = new ServiceCollection();
        DiContainer.Initialize(services);
        DiContainer.SetServiceProvider(services.BuildServiceProvider());
        ServiceStart.ScanConfig = DiContainer.GetInstance<ScanConfiguration>();
        // the database connection the start sets up from that connection string
        PrineMex.DL.Infrastructure.DB.Instance.ConnectionString = PrineMex.DL.Infrastructure.DB.EnrichConnectionString(connectionString);
        return ServiceStart.ScanConfig;
    }

    private static string RepoRoot()
    {
        var dir = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "db", "create.sh"))) dir = Path.GetDirectoryName(dir)!;
        return dir;
    }

    /// <summary>An SNMP v2c credential as the config refresh builds it from its tsysCredentials row.</summary>
    private static PrineMex.Utilities.Credentials.Credential Community(int id, string community)
    {
        var table = new DataTable();
        foreach (var column in new[] { "CredID", "Credname", "Credtype", "Username", "Password", "Password2", "SSHKey", "ApiKey", "JsonKey" }) table.Columns.Add(column, typeof(object));
        var row = table.Rows.Add(id, "snmp " + community, 2, DBNull.Value, community, DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value);
        return new PrineMex.Utilities.Credentials.Credential(row) { Flags = 2 };
    }

    /// <summary>An SNMPv3 credential (Credtype 5) as the config refresh builds it from its tsysCredentials row: Username the
    /// user, Password the authentication password, Password2 the privacy password; the scan reads its digest and privacy
    /// protocol from the credential (the agent's user: SHA, AES-128).</summary>
    private static PrineMex.Utilities.Credentials.Credential V3User(int id, string user, string authPassword)
    {
        var table = new DataTable();
        foreach (var column in new[] { "CredID", "Credname", "Credtype", "Username", "Password", "Password2", "SSHKey", "ApiKey", "JsonKey" }) table.Columns.Add(column, typeof(object));
        var row = table.Rows.Add(id, "snmpv3 " + user, 5, user, authPassword, "lab-priv-pass", DBNull.Value, DBNull.Value, DBNull.Value);
        return new PrineMex.Utilities.Credentials.Credential(row)
            { AuthenticationDigest = SnmpSharpNet.AuthenticationDigests.HMACSHA1_96, PrivacyProtocol = SnmpSharpNet.PrivacyProtocols.Aes128 };
    }

    private static ScanningAsset Scan(string ip, string dnsName, params PrineMex.Utilities.Credentials.Credential[] credentials)
    {
        Assert.NotNull(Wiring);
        var asset = DiContainer.GetInstance<Miletra.Scanning.IAssetFactory>().Create();
        asset.IpAddress = ip;
        // a name found before the SNMP pass: the printer details would otherwise first resolve it (IpTools, group G14, not written yet)
        asset.DNSName = dnsName;
        asset.Credentials.Add(credentials.Cast<PrineMex.Utilities.Credentials.ICredential>().ToList());
        using var connection = PrineMex.DL.Infrastructure.DB.Instance.NewDbConnection();
        PrineMex.DL.Infrastructure.DB.Instance.OpenConn(connection);
        IpScanner.ScanSnmp(asset, connection, null, false, false, false);
        return asset;
    }

    [Fact]
    public void A_printer_agent_gives_the_asset_its_printer_type_name_serial_pages_and_toner_and_keeps_the_working_community()
    {
        var asset = Scan(Printer, "labprinter.test", Community(71, "wrong"), Community(72, "public"));

        Assert.Equal("1.3.6.1.4.1.11.2.3.9.1", asset.ObjectID);
        // the vendor of the sysObjectID's enterprise number (11) in the IANA registry; no manufacturer translation matches it
        Assert.Equal("Hewlett-Packard", asset.Manufacturer);
        Assert.Equal(AssetTypes.Printer, asset.AssetType);
        Assert.Equal("labprinter", asset.Hostname);
        Assert.Equal("HP LaserJet M404dn", asset.MyPrinterInfo.PrinterName);
        Assert.Equal("PHBQB12345", asset.SerialNumber);
        Assert.Equal("12345", asset.MyPrinterInfo.PrintedPages);
        var toner = Assert.Single(asset.MyPrinterInfo.Toners);
        Assert.Equal("Black Cartridge HP 59A", toner.Name);
        Assert.Equal(1500, toner.RemainingTonerLevel);
        // the wrong community was tried first; the one that answered is kept for this IP
        Assert.Equal(2, ((IEnumerable<PrineMex.Utilities.Credentials.ICredential>)asset.CredentialsTried).Count());
        Assert.Equal("72", Sql(Db, $"SELECT CredID FROM tsysUniqueIpCredentials WHERE IpAddress = '{Printer}'"));

        // saved as ScanIpAddress saves it, the printer has the console's printer type (16, for which its asset page loads the printer
        // summary) and shows in its asset lists (they join tsysAssetTypes); without a licence the save creates no asset, so the test
        // begins behind that check with the asset's row
        asset.AssetUnique = Printer + "\\1";
        Sql(Db, $"DELETE FROM tblAssets WHERE AssetID = 31; INSERT INTO tblAssets (AssetID, AssetUnique, AssetName, IPAddress, AssetType) VALUES (31, '{Printer}\\\\1', 'dev31', '{Printer}', 0)");
        using (var connection = PrineMex.DL.Infrastructure.DB.Instance.NewDbConnection())
        {
            PrineMex.DL.Infrastructure.DB.Instance.OpenConn(connection);
            IpScanner.ProcessAsset(asset, connection, DiContainer.GetInstance<PrineMex.Utilities.IDateTimeService>(), false, false,
                new Dictionary<PrineMex.Domain.Enums.AssetField, PrineMex.Domain.Enums.AssetChangeSource>(), new Miletra.PassiveScanning.Domain.FingerPrintCollection());
        }
        Assert.Equal("16", Sql(Db, $"SELECT Assettype FROM tblAssets WHERE IPAddress = '{Printer}'"));
        // its new custom row is Active (tblState 1)
        Assert.Equal("1", Sql(Db, "SELECT State FROM tblAssetCustom WHERE AssetID = 31"));
        Assert.Contains("16\tPrinter\tprinter10.png\t1", Sql(Db, "CALL web50assetoverview()"));
    }

    // a first scan that found no MAC (IpScanner.SaveAssetNetworkData) clears the MAC rows of an imported or API-made asset only: one a
    // computer scan made (tblAssets.CreatedBy 1, as ComputerScanning writes it) keeps them
    [Fact]
    public void A_first_scan_without_macs_clears_the_mac_rows_of_an_imported_asset_not_of_one_a_computer_scan_made()
    {
        Sql(Db, "DELETE FROM tblAssetMacAddress WHERE AssetID IN (36, 37); INSERT INTO tblAssetMacAddress (AssetID, Mac) VALUES (36, '02:00:00:00:36:00'), (37, '02:00:00:00:37:00')");
        using var connection = PrineMex.DL.Infrastructure.DB.Instance.NewDbConnection();
        PrineMex.DL.Infrastructure.DB.Instance.OpenConn(connection);
        foreach (var (id, createdBy) in new[] { (36, 1), (37, (int)PrineMex.Utilities.IpAddresses.AssetCreatedBy.Import) })
        {
            var asset = DiContainer.GetInstance<Miletra.Scanning.IAssetFactory>().Create();
            (asset.AssetID, asset.FirstScan, asset.CreatedBy) = (id.ToString(), true, (PrineMex.Utilities.IpAddresses.AssetCreatedBy)createdBy);
            IpScanner.SaveAssetNetworkData(asset, connection, ServiceStart.ScanConfig);
        }
        Assert.Equal("36", Sql(Db, "SELECT GROUP_CONCAT(AssetID) FROM tblAssetMacAddress WHERE AssetID IN (36, 37)"));
    }

    [Fact]
    public void A_ups_agent_gives_its_identity_and_the_tblUps_row_its_battery_readings()
    {
        var asset = Scan(Ups, "labups.test", Community(73, "public"));

        Assert.NotNull(asset.UpsSnmpInfo);
        Assert.Equal("LP-1500", asset.Model);
        // the vendor the registry names for the sysObjectID's part 6 (33 of 1.3.6.1.2.1.33) comes first; the UPS MIB's manufacturer
        // ("Lab Power") only fills an empty one
        Assert.True(Miletra.Lookups.EnterpriseNumbers.Lookup.TryGetEnterprise(33, out var vendor));
        Assert.Equal(vendor, asset.Manufacturer);
        // the row IpScanner.SaveUpsSnmpInfo writes: battery voltage in volts (the UPS MIB gives 0.1 V), current 0, no seconds on battery
        var table = new DataTable();
        using (var connection = PrineMex.DL.Infrastructure.DB.Instance.NewDbConnection())
        using (var adapter = PrineMex.DL.Infrastructure.DB.Instance.NewDbDataAdapter())
        {
            PrineMex.DL.Infrastructure.DB.Instance.OpenConn(connection);
            adapter.SelectCommand = PrineMex.DL.Infrastructure.DB.Instance.NewDbCommand("SELECT * FROM tblUps WHERE AssetID = 0", connection);
            adapter.Fill(table);
        }
        var row = table.NewRow();
        asset.UpsSnmpInfo.FillDataRow(row);
        Assert.Equal((2, 97, 42, 27.6m, 28m, 0), ((int)row["BatteryStatus"], (int)row["EstimatedChargeRemaining"], (int)row["EstimatedMinutesRemaining"],
            (decimal)row["BatteryVoltage"], (decimal)row["BatteryTemperature"], (int)row["SecondsOnBattery"]));
    }

    [Fact]
    public void An_agent_that_answers_no_community_leaves_no_object_id_and_the_asset_an_snmp_error()
    {
        var asset = Scan(Printer, "", Community(74, "wrong"));

        Assert.Equal("", asset.ObjectID);
        Assert.False(asset.SNMP);
        Assert.Equal(AssetErrorType.ClassFailedToRead, Assert.Single(asset.AssetErrors).Errortype);
        Assert.Equal("0", Sql(Db, $"SELECT COUNT(*) FROM tsysUniqueIpCredentials WHERE CredID = 74"));
    }

    [Fact]
    public void An_snmpv3_agent_read_as_its_user_with_sha_and_aes_gives_the_asset_its_object_id_and_name_and_keeps_the_credential()
    {
        var asset = Scan(V3Host, "", V3User(75, "labv3", "lab-auth-pass"));

        Assert.Equal("1.3.6.1.4.1.8072.3.2.10", asset.ObjectID);
        Assert.Equal("labv3", asset.Hostname);
        Assert.Empty(asset.AssetErrors);
        Assert.Equal("75", Sql(Db, $"SELECT CredID FROM tsysUniqueIpCredentials WHERE IpAddress = '{V3Host}'"));
    }

    [Fact]
    public void An_snmpv3_agent_that_reports_an_unknown_user_or_a_wrong_digest_leaves_no_object_id_and_the_asset_an_snmp_error()
    {
        var asset = Scan(V3Host, "", V3User(76, "nobody", "lab-auth-pass"), V3User(77, "labv3", "wrong-auth-pass"));

        Assert.Equal("", asset.ObjectID);
        Assert.Equal(2, ((IEnumerable<PrineMex.Utilities.Credentials.ICredential>)asset.CredentialsTried).Count());
        Assert.Equal(AssetErrorType.ClassFailedToRead, Assert.Single(asset.AssetErrors).Errortype);
        Assert.Equal("0", Sql(Db, "SELECT COUNT(*) FROM tsysUniqueIpCredentials WHERE CredID IN (76, 77)"));
    }

    [Fact]
    public void A_switchs_ports_and_the_devices_learned_on_them_are_saved_with_the_asset()
    {
        // ScanIpAddress's save (ProcessAsset → SaveSnmpInfo) of a known switch (without a licence no asset is made) whose SNMP pass
        // read two ports, two devices learned on the first
        Sql(Db, "INSERT INTO tblAssets (AssetID, AssetUnique, AssetName, IPAddress, AssetType, Mac) VALUES (340, '127.0.0.35\\\\1', 'sw34', '127.0.0.35', " +
                $"{(int)AssetTypes.Switch}, '02:00:00:00:34:00'); INSERT INTO tblAssetCustom (AssetID) VALUES (340)");
        var asset = DiContainer.GetInstance<Miletra.Scanning.IAssetFactory>().Create();
        (asset.IpAddress, asset.AssetUnique, asset.AssetType, asset.ScannedBy) = ("127.0.0.35", "127.0.0.35\\1", AssetTypes.Switch, PrineMex.Domain.Enums.ScannedBy.IpScan);
        asset.MacAddresses.Add("02:00:00:00:34:00");
        asset.Mac = "02:00:00:00:34:00";
        asset.SnmpInterfaceInfo =
        [
            new InterfaceInfo { Index = "1", Name = "ge-0/0/1", Type = "6", vlans = [], connectedDevices = ["02:00:00:00:34:11", "02:00:00:00:34:12"] },
            new InterfaceInfo { Index = "2", Name = "ge-0/0/2", Type = "6", vlans = [], connectedDevices = [] },
        ];
        using var connection = PrineMex.DL.Infrastructure.DB.Instance.NewDbConnection();
        PrineMex.DL.Infrastructure.DB.Instance.OpenConn(connection);
        IpScanner.ProcessAsset(asset, connection, DiContainer.GetInstance<PrineMex.Utilities.IDateTimeService>(), false, false,
            new Dictionary<PrineMex.Domain.Enums.AssetField, PrineMex.Domain.Enums.AssetChangeSource>(), new Miletra.PassiveScanning.Domain.FingerPrintCollection());

        const string ofSwitch = "JOIN tblAssets a ON a.AssetID = s.AssetID WHERE a.IPAddress = '127.0.0.35' ORDER BY 1, 2";
        Assert.Equal("1\tge-0/0/1\n2\tge-0/0/2", Sql(Db, "SELECT s.IfIndex, s.ifName FROM tblSNMPInfo s " + ofSwitch));
        // the devices seen directly on the port (none is known to sit behind another switch)
        Assert.Equal("1\t02:00:00:00:34:11\t0\n1\t02:00:00:00:34:12\t0", Sql(Db, "SELECT s.IfIndex, s.AssetMacAddress, s.IndirectlyConnected + 0 FROM tblSNMPAssetMac s " + ofSwitch));
    }

    /// <summary>The service's ConnectedDeviceDiscovery toggle in the settings in use (the configuration file is read once per process):
    /// the SNMP scan reads a Cisco device's wireless tables, and the save writes them, only with it on.</summary>
    private static void ConnectedDeviceDiscovery(bool on)
    {
        ConfigurationManager.AppSettings.Set("FeatureToggle.ConnectedDeviceDiscovery", on ? "1" : "0");
    }

    [Fact]
    public void A_wireless_controller_agent_gives_the_asset_its_access_point_and_two_clients_and_the_save_their_rows()
    {
        ConnectedDeviceDiscovery(true);
        try
        {
            var asset = Scan(Controller, "labwlc.test", Community(78, "public"));

            // a Cisco sysObjectID (enterprise 9) marks the device Cisco; its AP table names one access point
            Assert.True(asset.IsCisco);
            Assert.Equal("00:1A:2B:3C:4D:50", Assert.Single(asset.CiscoAccessPoints).ApMacAddress);
            Assert.Equal(2, asset.CiscoWirelessClients.Count);

            // saved as ScanIpAddress saves it (without a licence the save creates no asset: the test begins behind that check with the
            // asset's row)
            asset.AssetUnique = Controller + "\\1";
            Sql(Db, $"DELETE FROM tblAssets WHERE AssetID = 34; INSERT INTO tblAssets (AssetID, AssetUnique, AssetName, IPAddress, AssetType) VALUES (34, '{Controller}\\\\1', 'dev34', '{Controller}', 0)");
            using (var connection = PrineMex.DL.Infrastructure.DB.Instance.NewDbConnection())
            {
                PrineMex.DL.Infrastructure.DB.Instance.OpenConn(connection);
                IpScanner.ProcessAsset(asset, connection, DiContainer.GetInstance<PrineMex.Utilities.IDateTimeService>(), false, false,
                    new Dictionary<PrineMex.Domain.Enums.AssetField, PrineMex.Domain.Enums.AssetChangeSource>(), new Miletra.PassiveScanning.Domain.FingerPrintCollection());
            }
            // Cisco network gear is a switch (2), of the vendor the registry names for enterprise 9; its description names no IOS model: the
            // model stays empty (the save used to fail on the null one)
            Assert.Equal("2\tciscoSystems", Sql(Db, "SELECT a.Assettype, c.Manufacturer, c.Model FROM tblAssets a JOIN tblAssetCustom c ON c.AssetID = a.AssetID WHERE a.AssetID = 34"));
            Assert.Equal("00:1A:2B:3C:4D:50\tlab-ap-1\tLab floor 1\t00:1A:2B:3C:4D:4F\t2", Sql(Db, "SELECT ApMacAddress, ApName, ApLocation, EthernetMac, ClientCount FROM tblSNMPCiscoAP WHERE AssetID = 34"));
            // each client's status, radio and authentication by their MIB numbers, uptime from seconds, the AP's name and location by the
            // client's AP MAC, its address from the by-IP table's index; the second client's SSID from the SSID column (no WLAN profile)
            Assert.Equal("00:11:22:33:44:01\tAssociated\t10.0.0.21\tNULL\talice\tLabCorp\t00:1A:2B:3C:4D:50\tlab-ap-1\tLab floor 1\t802.11n 5G\t36\tWPA2\t1d 2h 3m\n" +
                         "00:11:22:33:44:02\tPower Save\tNULL\tfe80:0000:0000:0000:0000:0000:0000:0022\tbob\tLabGuest\t00:1A:2B:3C:4D:50\tlab-ap-1\tLab floor 1\t802.11g\t6\tOpen\t2m",
                Sql(Db, "SELECT ClientMacAddress, Status, IpAddress, Ipv6Address, Username, Ssid, ApMacAddress, ApName, ApLocation, RadioType, Channel, AuthMode, Uptime " +
                        "FROM tblSNMPCiscoWirelessClient WHERE AssetID = 34 ORDER BY 1"));
        }
        finally
        {
            ConnectedDeviceDiscovery(false);
        }
    }

    [Fact]
    public void A_cisco_agent_without_an_access_point_table_leaves_the_client_table_unread()
    {
        ConnectedDeviceDiscovery(true);
        try
        {
            // the controller seen through the community whose view lacks the AP table: its client table is still there
            var asset = Scan(Controller, "labwlc.test", Community(79, "noap"));

            Assert.True(asset.IsCisco);
            Assert.Empty(asset.CiscoAccessPoints);
            Assert.Empty(asset.CiscoWirelessClients);
        }
        finally
        {
            ConnectedDeviceDiscovery(false);
        }
    }
}
