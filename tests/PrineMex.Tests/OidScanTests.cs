using PrineMex;
using PrineMex.Domain.Scanning;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Strings;
using Xunit;
using static PrineMex.Tests.ServiceStartTests;

namespace PrineMex.Tests;

/// <summary>
/// The SNMP scan's custom OID pass (SnmpScanner.ScanCustomSnmpByOid → OidManager.Process) on the printer agent of
/// .ci/services/62-snmpd.sh, with targets stored as the web console's custom OID scanning pages store them. The scan reaches the
/// pass only past its licence check (HasAccessToFeatures; without a licence it runs the standard SNMP scan), so these tests begin
/// behind it: they call the DI-registered scanner's pass as TryApplyCredentialAndScan does when the licence allows it.
/// </summary>
[Collection("PrineMex in-process")] // the service's static DB and configuration: one in-process scan test at a time
public class OidScanTests
{
    private const string Db = "miletra_test_oid";
    private const string Printer = "127.0.0.31";
    private static readonly object Wiring = SavePipelineTests.WireOwn(Db);

    public OidScanTests() { Assert.NotNull(Wiring); SavePipelineTests.Use(Db); }

    private static CustomSnmpByOidResponse ScanCustomOids(int assetId, string community, string ip = Printer)
    {
        var asset = DiContainer.GetInstance<Miletra.Scanning.IAssetFactory>().Create();
        asset.AssetIdNumeric = assetId;
        asset.IpAddress = ip;
        asset.AssetType = AssetTypes.Printer;
        ServiceStart.ScanConfig.ThisServer = ThisServer; // as the start sets it
        var scanner = DiContainer.GetInstance<ICredentialScanner>();
        var snmp = new PrineMex.SnmpScanning.SnmpV1V2Provider(SnmpSharpNet.SnmpVersion.Ver2, ip, community, 1000, 161);
        return (CustomSnmpByOidResponse)scanner.GetType().GetMethod("ScanCustomSnmpByOid", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)!
            .Invoke(scanner, [asset, snmp, null])!;
    }

    private static string Values(int assetId) => Sql(Db,
        $"SELECT k.Label, d.Data FROM tblOIDData d JOIN tsysOidKeys k ON k.OIDKeyID = d.OIDKeyID WHERE d.AssetID = {assetId} ORDER BY k.Label");

    [Fact]
    public void The_targets_of_the_asset_and_its_locked_make_are_read_from_the_agent_and_saved_for_the_asset_page()
    {
        var printer = (int)AssetTypes.Printer;
        Sql(Db, $"INSERT INTO tblAssets (AssetID, AssetUnique, AssetName, Assettype) VALUES (501, 'oid-501', 'labprinter', {printer});" +
                "INSERT INTO tblAssetCustom (AssetID, Manufacturer, ManufacturerLock) VALUES (501, 'HP', 1);" +
                // the asset itself (with an OID the agent does not hold), its type for HP devices (the locked make), its type for Canon, a disabled one
                $"INSERT INTO tsysOidTargets (TargetID, TargetTypeID, Target, Manufacturer, Enabled) VALUES (11, 1, '501', '', 1), (12, 2, '{printer}', 'HP', 1), " +
                $"(13, 2, '{printer}', 'Canon', 1), (14, 1, '501', '', 0);" +
                "INSERT INTO tsysOidKeys (TargetID, Label, OIDKey) VALUES (11, 'Location', '1.3.6.1.2.1.1.6.0'), (11, 'Missing', '1.3.6.1.4.1.99999.1.0'), " +
                "(12, 'Serial', '1.3.6.1.2.1.43.5.1.1.17.1'), (13, 'Canon name', '1.3.6.1.2.1.1.5.0'), (14, 'Off', '1.3.6.1.2.1.1.4.0');" +
                // a group it is in, this server's IP range holding its address, another server's range
                "INSERT INTO tblAssetGroupLink (AssetID, AssetGroupID) VALUES (501, 7);" +
                $"INSERT INTO tsysIPScanRanges (IprangeID, Servername, Ipstart, Ipend) VALUES (31, '{ThisServer}', '127.0.0.30', '127.0.0.31'), (32, 'other', '127.0.0.1', '127.0.0.99');" +
                "INSERT INTO tsysOidTargets (TargetID, TargetTypeID, Target) VALUES (15, 3, '7'), (16, 5, '31'), (17, 5, '32');" +
                "INSERT INTO tsysOidKeys (TargetID, Label, OIDKey) VALUES (15, 'Contact', '1.3.6.1.2.1.1.4.0'), (16, 'Name', '1.3.6.1.2.1.1.5.0'), (17, 'Other range', '1.3.6.1.2.1.1.1.0')");

        Assert.Equal(CustomSnmpByOidResponse.Success, ScanCustomOids(501, "public"));

        Assert.Equal("Contact\tlab@example.test\nLocation\tLab printer\nName\tlabprinter\nSerial\tPHBQB12345", Values(501));
    }

    [Fact]
    public void An_agent_that_does_not_answer_the_community_gives_retry_and_the_values_read_before_stay()
    {
        Sql(Db, $"INSERT INTO tblAssets (AssetID, AssetUnique, AssetName, Assettype) VALUES (502, 'oid-502', 'labprinter2', {(int)AssetTypes.Printer});" +
                "INSERT INTO tsysOidTargets (TargetID, TargetTypeID, Target, DeleteOnRescan) VALUES (21, 1, '502', 1);" +
                "INSERT INTO tsysOidKeys (OIDKeyID, TargetID, Label, OIDKey) VALUES (210, 21, 'Location', '1.3.6.1.2.1.1.6.0');" +
                "INSERT INTO tblOIDData (AssetID, OIDKeyID, Data) VALUES (502, 210, 'Old room')");

        Assert.Equal(CustomSnmpByOidResponse.Retry, ScanCustomOids(502, "wrong"));
        Assert.Equal("Location\tOld room", Values(502));

        // an asset no target applies to (outside this server's ranges): nothing to read with any credential
        Assert.Equal(CustomSnmpByOidResponse.Error, ScanCustomOids(503, "public", "127.0.0.32"));
    }
}
