using PrineMex;
using PrineMex.Domain.Scanning;
using PrineMex.Utilities.BaseClasses;
using Xunit;
using static PrineMex.Tests.ServiceStartTests;

namespace PrineMex.Tests;

/// <summary>
/// Merging two assets found to be one device (AssetMerger), through the Windows scan's renamed computer check as a scan calls it
/// (ComputerScanner.CheckRenamedComputer, which RunNormalScan and the push scan run once the computer's serial and model are read),
/// on the service's own DI wiring. The scans that reach it stop at the licence check for a new asset: the test begins behind it.
/// </summary>
[Collection("PrineMex in-process")]
public class AssetMergerTests
{
    public AssetMergerTests() { Assert.NotNull(SavePipelineTests.Wiring); SavePipelineTests.Use(Db); }

    private const string Db = "miletra_test_inprocess";

    private static ScanningAsset Check(string unique, string name, string serial, string model, string mac)
    {
        Assert.NotNull(SavePipelineTests.Wiring);
        var asset = DiContainer.GetInstance<Miletra.Scanning.IAssetFactory>().Create();
        (asset.AssetUnique, asset.AssetName, asset.Domain, asset.SerialNumber, asset.Model, asset.Mac) = (unique, name, "LAB", serial, model, mac);
        using var connection = PrineMex.DL.Infrastructure.DB.Instance.NewDbConnection();
        PrineMex.DL.Infrastructure.DB.Instance.OpenConn(connection);
        // this server's settings as the configuration refresh reads them, with renamed computer detection on
        ServiceStart.ScanConfig.ThisServer = ThisServer;
        ServiceStart.ScanConfig.TsysAsServersCache.Update(connection, null);
        var server = ServiceStart.ScanConfig.TsysAsServersCache.ThisServer;
        server.renamedComputerDetection = true;
        try
        {
            DiContainer.GetInstance<PrineMex.Interfaces.IComputerScanning>().CheckRenamedComputer(asset, connection);
        }
        finally { server.renamedComputerDetection = false; }
        return asset;
    }

    [Fact]
    public void A_renamed_computer_is_merged_into_its_old_asset_which_takes_its_name_and_keeps_what_people_added_to_either()
    {
        var type = (int)AssetTypes.UNDEFINED;
        Sql(Db, $"INSERT INTO tblAssets (AssetID, AssetUnique, AssetName, AssetType, Mac) VALUES (80, 'LAB\\\\OLD80', 'OLD80', {type}, '00:1B:21:3A:4F:80'), (81, 'LAB\\\\NEW80', 'NEW80', {type}, '00:1B:21:3A:4F:80');" +
                "INSERT INTO tblAssetCustom (AssetID, Serialnumber, Model, Custom1, Location) VALUES (80, 'SN-80', 'Lab PC', NULL, 'Room 1'), (81, 'SN-80', 'Lab PC', 'tag 81', NULL);" +
                "INSERT INTO tblAssetMacAddress (AssetID, Mac) VALUES (80, '00:1B:21:3A:4F:80');" +
                "INSERT INTO tblAssetComments (AssetID, Comment) VALUES (80, 'old disk'), (81, 'new disk'); INSERT INTO tblAssetGroupLink (AssetID, AssetGroupID) VALUES (81, 3)");
        var asset = Check("LAB\\NEW80", "NEW80", "SN-80", "Lab PC", "00:1B:21:3A:4F:80");

        Assert.Equal("80", asset.AssetID);
        // (the caller's delete of the scanned asset's row stops at the unwritten Hyper-V guest cleanup: only the kept row is read)
        Assert.Equal("80\tLAB/NEW80\tNEW80", Sql(Db, "SELECT AssetID, REPLACE(AssetUnique, '\\\\', '/'), AssetName FROM tblAssets WHERE AssetID = 80"));
        Assert.Equal("new disk\nold disk\nRenamed LAB/OLD80 to LAB/NEW80", Sql(Db, "SELECT REPLACE(Comment, '\\\\', '/') FROM tblAssetComments WHERE AssetID = 80 ORDER BY Comment"));
        Assert.Equal("3", Sql(Db, "SELECT AssetGroupID FROM tblAssetGroupLink WHERE AssetID = 80"));
        Assert.Equal("tag 81\tRoom 1", Sql(Db, "SELECT Custom1, Location FROM tblAssetCustom WHERE AssetID = 80"));
    }

    [Fact]
    public void Two_old_assets_of_the_renamed_computer_are_both_merged_into_the_scanned_one_and_one_of_an_other_model_is_not()
    {
        var type = (int)AssetTypes.UNDEFINED;
        Sql(Db, $"INSERT INTO tblAssets (AssetID, AssetUnique, AssetName, AssetType) VALUES (90, 'LAB\\\\A90', 'A90', {type}), (91, 'LAB\\\\B90', 'B90', {type}), (92, 'LAB\\\\C90', 'C90', {type}), (93, 'LAB\\\\NEW90', 'NEW90', {type});" +
                "INSERT INTO tblAssetCustom (AssetID, Serialnumber, Model) VALUES (90, 'SN-90', 'Lab PC'), (91, 'SN-90', 'Lab PC'), (92, 'SN-90', 'Other PC'), (93, 'SN-90', 'Lab PC');" +
                "INSERT INTO tblAssetMacAddress (AssetID, Mac) VALUES (90, '00:1B:21:3A:4F:90'), (91, '00:1B:21:3A:4F:90'), (92, '00:1B:21:3A:4F:90');" +
                "INSERT INTO tblAssetComments (AssetID, Comment) VALUES (90, 'from A'), (91, 'from B')");
        Check("LAB\\NEW90", "NEW90", "SN-90", "Lab PC", "00:1B:21:3A:4F:90");

        Assert.Equal("from A\nfrom B\nMerged LAB/A90 into LAB/NEW90\nMerged LAB/B90 into LAB/NEW90",
            Sql(Db, "SELECT REPLACE(Comment, '\\\\', '/') FROM tblAssetComments WHERE AssetID = 93 ORDER BY Comment"));
    }

    // the Windows scan's AWS merge (AwsAssetCheckAndMerge, after the scanned computer is saved): the AWS scan's asset of the same MAC
    // (AssetTypes.Computer: a Windows computer, -1 in tblAssets) goes, its instance row moves to the scanned computer
    [Fact]
    public void The_aws_asset_of_a_scanned_computers_mac_is_merged_into_the_computer()
    {
        Sql(Db, "INSERT INTO tblAssets (AssetID, AssetUnique, AssetName, AssetType) VALUES (7070, 'i-0aws70', 'i-0aws70', -1), (7071, 'LAB\\\\WIN71', 'WIN71', -1);" +
                "INSERT INTO tblAssetMacAddress (AssetID, Mac) VALUES (7070, '0a:1b:21:3a:4f:70'); INSERT INTO tblAWSInstance (AssetId, InstanceId) VALUES (7070, 'i-0aws70')");
        var asset = DiContainer.GetInstance<Miletra.Scanning.IAssetFactory>().Create();
        (asset.AssetID, asset.AssetUnique, asset.Mac) = ("7071", "LAB\\WIN71", "0a:1b:21:3a:4f:70");
        using var connection = PrineMex.DL.Infrastructure.DB.Instance.NewDbConnection();
        PrineMex.DL.Infrastructure.DB.Instance.OpenConn(connection);
        DiContainer.GetInstance<PrineMex.Interfaces.IComputerScanning>().AwsAssetCheckAndMerge(asset, connection);

        Assert.Equal("7071", Sql(Db, "SELECT GROUP_CONCAT(AssetID) FROM tblAssets WHERE AssetID IN (7070, 7071)"));
        Assert.Equal("7071", Sql(Db, "SELECT AssetId FROM tblAWSInstance WHERE InstanceId = 'i-0aws70'"));
    }
}
