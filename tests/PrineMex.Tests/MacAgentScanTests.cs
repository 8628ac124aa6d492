using System.Net;
using PrineMex.BL.LsAgent;
using Xunit;
using static PrineMex.Tests.ServiceStartTests;

namespace PrineMex.Tests;

/// <summary>
/// An agent's JSON scan of a Mac, and an older Linux agent's scan with its SMBIOS section, handed to /lsagent and saved by the agent
/// queue's job (ProcessAgentQueue → EchoManager.SaveLinuxOrMacScan), on the service's own wiring. Without a licence the API turns
/// every agent away (AgentTests): the requests go to LsAgentManager as the API hands them over, and the computers are assets an
/// earlier scan stored (no new asset without a licence).
/// </summary>
[Collection("PrineMex in-process")]
public class MacAgentScanTests
{
    private const string Db = "miletra_mac_agent_test";
    private static readonly object Wiring = SavePipelineTests.WireOwn(Db);

    public MacAgentScanTests()
    {
        Assert.NotNull(Wiring);
        SavePipelineTests.Use(Db);
        Sql(Db, "DELETE FROM tblEchoRelayConfig; DELETE FROM tblEchoGroups; DELETE FROM tblEchoAssets;" +
                $"INSERT INTO tblEchoRelayConfig (ServerName, RelayKey) VALUES ('{ThisServer}', 'dddddddd-0000-0000-0000-000000000003');" +
                "INSERT INTO tblEchoGroups (LsAgentGroupID, Name, IsDefault) VALUES ('cccccccc-0000-0000-0000-000000000003', 'Default', 1)");
    }

    /// <summary>The agent's scan request as the API hands it to the handler, then the queue's job.</summary>
    private static async Task HandIn(string agentKey, string operatingSystem, string scanJson)
    {
        var form = new MultipartFormDataContent
        {
            { new StringContent("Scan"), "Action" }, { new StringContent(agentKey), "Asset" }, { new StringContent("10.2.0.0"), "ClientVersion" },
            { new StringContent(operatingSystem), "OperatingSystem" },
            { new ByteArrayContent(PrineMex.Utilities.Zipping.ZippingUtils.Compress(System.Text.Encoding.UTF8.GetBytes(scanJson))), "ScanFile", "scan.gzip" },
        };
        var body = new MemoryStream(await form.ReadAsByteArrayAsync());
        Assert.Equal(HttpStatusCode.OK, DiContainer.GetInstance<ILsAgentManager>().HandleEchoRequest(body, "127.0.0.1").httpStatusCode);
        await DiContainer.GetInstance<ProcessAgentQueue>().ProcessQueue();
    }

    private static void Stored(int assetId, string ip, string mac) =>
        Sql(Db, $"DELETE FROM tblAssets WHERE AssetID = {assetId}; INSERT INTO tblAssets (AssetID, AssetUnique, AssetName, IPAddress, Mac, AssetType) VALUES ({assetId}, 'old{assetId}', 'old', '{ip}', '{mac}', 0)");

    private static string MacScan(string name, string serial, string ip, string mac, params string[] apps) => $$"""
        {"ScanResultType": 1, "LsAgentVersion": "10.2.0.0", "MacAddresses": ["{{mac}}"],
         "MacOSInfo": {"SystemVersion": "macOS 14.2 (23C64)", "KernelVersion": "Darwin 23.2.0", "ComputerName": "{{name}}", "UserName": "Anna (anna)"},
         "MacHwOverview": {"MachineName": "MacBook Pro", "MachineModel": "MacBookPro18,3", "CPUType": "Apple M1 Pro", "NrOfCPUs": "1", "CPUSpeed": "3.2 GHz", "Memory": "16 GB", "SerialNumber": "{{serial}}"},
         "MacApplicationList": [{{string.Join(",", apps.Select(a => $$"""{"SoftwareUni": {"SoftwareName": "{{a}}", "SoftwarePublisher": "Apple"}, "Path": "/Applications/{{a}}.app", "Version": "1.0"}"""))}}],
         "MacNetworks": [
           {"Name": "Loopback", "ServiceOrder": false, "BSDDeviceName": "lo0", "IPv4": {"Addresses": ["127.0.0.1"], "SubnetMasks": ["255.0.0.0"], "Router": ""} },
           {"Name": "Wi-Fi", "ServiceOrder": true, "BSDDeviceName": "en0", "Ethernet": {"MacAddress": "{{mac}}"},
            "IPv4": {"Addresses": ["{{ip}}"], "SubnetMasks": ["255.255.255.0"], "Router": "192.0.2.1"}, "IPv6": {"Addresses": ["fe80::1"], "SubnetMasks": ["64"], "Router": ""} }],
         "MacLastUsers": [{"Name": "anna", "Login": "2026-12-18T08:30:00", "IpAddress": ""}] }
        """;

    // two Macs, each its own agent: the asset takes the scan's name, type, model and serial, IP and MAC of the first service with an
    // IPv4 address other than loopback, and the scan's sections; the next scan of the first without one application updates its rows
    [Fact]
    public async Task A_mac_agent_scan_is_saved_to_its_asset_with_its_sections_and_a_later_scan_updates_them()
    {
        Stored(70, "192.0.2.70", "02:00:ac:de:00:70");
        Stored(71, "192.0.2.71", "02:00:ac:de:00:71");
        var (first, second) = ("aaaaaaaa-0000-0000-0000-000000000070", "aaaaaaaa-0000-0000-0000-000000000071");
        await HandIn(first, "Mac", MacScan("annas-mbp", "C02XK1ABCD", "192.0.2.70", "02:00:ac:de:00:70", "Safari", "Notes", "zoom.us"));
        await HandIn(second, "Mac", MacScan("labmac02", "C02XK2EFGH", "192.0.2.71", "02:00:ac:de:00:71", "Safari"));

        Assert.Equal("70\tannas-mbp\t13\t192.0.2.70\t02:00:ac:de:00:70\tApple M1 Pro\n71\tlabmac02\t13\t192.0.2.71\t02:00:ac:de:00:71\tApple M1 Pro",
            Sql(Db, "SELECT AssetID, AssetName, AssetType, IPAddress, Mac, Processor FROM tblAssets WHERE AssetID IN (70, 71) ORDER BY AssetID"));
        Assert.Equal("MacBookPro18,3\tC02XK1ABCD", Sql(Db, "SELECT Model, Serialnumber FROM tblAssetCustom WHERE AssetID = 70"));
        Assert.Equal($"{first}\t70\n{second}\t71", Sql(Db, "SELECT LsAgentAssetID, AssetID FROM tblEchoAssets ORDER BY AssetID"));
        Assert.Equal("macOS 14.2 (23C64)\tannas-mbp", Sql(Db, "SELECT SystemVersion, ComputerName FROM tblMacOSInfo WHERE AssetID = 70"));
        Assert.Equal("MacBookPro18,3\tC02XK2EFGH\t16 GB", Sql(Db, "SELECT MachineModel, SerialNumber, Memory FROM tblMacHwOverview WHERE AssetID = 71"));
        // no module details: the asset's memory (MB) is the overview's total
        Assert.Equal("16384", Sql(Db, "SELECT Memory FROM tblAssets WHERE AssetID = 71"));
        Assert.Equal("Loopback\t\t127.0.0.1\t\nWi-Fi\t02:00:ac:de:00:70\t192.0.2.70\t192.0.2.1",
            Sql(Db, "SELECT Name, IFNULL(Mac, ''), Ipv4, Gateway FROM tblMacNetwork WHERE AssetID = 70 ORDER BY Name"));
        Assert.Equal("anna\t2026-12-18 08:30:00", Sql(Db, "SELECT Name, LogonTime FROM tblMacUserLogon WHERE AssetID = 71"));
        Assert.Equal("70\tNotes\n70\tSafari\n70\tzoom.us\n71\tSafari", Sql(Db, "SELECT AssetID, Name FROM tblMacApplications ORDER BY AssetID, Name"));

        await HandIn(first, "Mac", MacScan("annas-mbp", "C02XK1ABCD", "192.0.2.70", "02:00:ac:de:00:70", "Safari", "zoom.us"));
        Assert.Equal("70\tSafari\n70\tzoom.us\n71\tSafari", Sql(Db, "SELECT AssetID, Name FROM tblMacApplications ORDER BY AssetID, Name"));
        Assert.Equal("1\t1\t2\t1", Sql(Db, "SELECT (SELECT COUNT(*) FROM tblMacOSInfo WHERE AssetID = 70), (SELECT COUNT(*) FROM tblMacHwOverview WHERE AssetID = 70), " +
                                           "(SELECT COUNT(*) FROM tblMacNetwork WHERE AssetID = 70), (SELECT COUNT(*) FROM tblMacUserLogon WHERE AssetID = 70)"));
    }

    // a Mac scan whose section is not of its layout is not read: the queue drops it and the asset stays as stored
    [Fact]
    public async Task A_mac_scan_with_a_malformed_section_is_dropped()
    {
        Stored(73, "192.0.2.73", "02:00:ac:de:00:73");
        await HandIn("aaaaaaaa-0000-0000-0000-000000000073", "Mac",
            """{"ScanResultType": 1, "LsAgentVersion": "10.2.0.0", "MacAddresses": ["02:00:ac:de:00:73"], "MacOSInfo": {"ComputerName": "mac73"}, "MacHwOverview": ["not", "an", "overview"]}""");
        Assert.Equal("old\t0", Sql(Db, "SELECT AssetName, AssetType FROM tblAssets WHERE AssetID = 73"));
        Assert.Equal("0", Sql(Db, "SELECT COUNT(*) FROM tblMacOSInfo WHERE AssetID = 73"));
    }

    // an agent older than 9.4 sends the older Linux layout; its SMBIOS section (items of fields with their value and length) is read
    // and saved with the rest of the scan, each value cut to its field's length
    [Fact]
    public async Task An_older_linux_agents_scan_with_its_smbios_section_is_saved()
    {
        Stored(72, "192.0.2.72", "02:00:ac:de:00:72");
        Sql(Db, "DELETE FROM tblLinuxBios WHERE AssetID = 72");
        await HandIn("aaaaaaaa-0000-0000-0000-000000000072", "Linux", """
            {"ScanResultType": 0, "LsAgentVersion": "9.0", "MacAddresses": ["02:00:ac:de:00:72"],
             "System": {"NetworkNodeHostname": "lnx72", "OsRelease": "Debian 12", "TotalMemory": "2048 MB", "CpuCount": 1},
             "NetworkDetection": [{"Name": "eth0", "Ip4": "192.0.2.72", "Mac": "02:00:ac:de:00:72"}],
             "SmBiosInfo": {"BiosBiosInfo": {"Vendor": {"Value": "SeaBIOS", "MaxLength": 150}, "Version": {"Value": "1.16.2-debian-1.16.2-1", "MaxLength": 6}},
                            "MemoryDeviceInfo": [], "ProcessorInfo": []}}
            """);
        Assert.Equal("lnx72\t192.0.2.72", Sql(Db, "SELECT AssetName, IPAddress FROM tblAssets WHERE AssetID = 72"));
        Assert.Equal("Debian 12", Sql(Db, "SELECT OSRelease FROM tblLinuxSystem WHERE AssetID = 72"));
        Assert.Equal("SeaBIOS\t1.16.2", Sql(Db, "SELECT Vendor, Version FROM tblLinuxBios WHERE AssetID = 72"));
    }
}
