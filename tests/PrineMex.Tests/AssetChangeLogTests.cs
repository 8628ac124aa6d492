using System.Reflection;
using Miletra.PassiveScanning.Domain.Parsers;
using PrineMex;
using PrineMex.Domain.Enums;
using Xunit;
using static PrineMex.Tests.ServiceStartTests;

namespace PrineMex.Tests;

/// <summary>
/// The asset change log (AssetChangeTracker): logs are kept only where the licence allows recognition, so without a licence each
/// AddChangeLog* call just saves. This test begins behind that check: it runs the tracker's work past it (as AddChangeLogForChangedAsset
/// does for recognition's OS change, ScannedAssetRecognitionManager.UpdateOs) with the service's own asset repository save.
/// </summary>
[Collection("PrineMex in-process")]
public class AssetChangeLogTests
{
    public AssetChangeLogTests() { Assert.NotNull(SavePipelineTests.Wiring); SavePipelineTests.Use(Db); }

    private const string Db = "miletra_test_inprocess";

    private static object? Past(string method, params object?[] arguments) =>
        typeof(AssetChangeTracker).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Static)!.Invoke(null, arguments);

    [Fact]
    public void A_change_by_recognition_is_logged_per_field_with_its_values_and_read_back_as_set_by_recognition()
    {
        Assert.NotNull(SavePipelineTests.Wiring);
        Sql(Db, "INSERT INTO tblAssets (AssetID, AssetUnique, AssetName, AssetType, OScode) VALUES (100, 'log100', 'log100', 0, 'Linux 5.4')");
        var repository = DiContainer.GetInstance<PrineMex.IDL.IAssetRepository>();
        var fields = typeof(AssetChangeTracker).GetField("AssetFields", BindingFlags.NonPublic | BindingFlags.Static)!.GetValue(null);
        var changes = new Dictionary<AssetField, AssetChangeSource> { [AssetField.OS_NAME] = AssetChangeSource.Recognition, [AssetField.OS_VERSION] = AssetChangeSource.Recognition };
        void Save(string os, string version)
        {
            var asset = repository.GetAssetByAssetUnique("log100");
            (asset.OScode, asset.Version) = (os, version);
            Past("TrackSaved", "tblAssets", fields, 100, AssetChangeSource.Recognition, (Action)(() => repository.UpdateAndSave(asset)), changes);
        }
        Save("Linux 5.10", "5.10");
        Save("Linux 5.10", "5.10"); // nothing changed: nothing logged

        Assert.Equal("OS_NAME\tRecognition\tLinux 5.4\tLinux 5.10\nOS_VERSION\tRecognition\tNULL\t5.10",
            Sql(Db, "SELECT Field, Source, OldValue, NewValue FROM tblAssetChangeLog WHERE AssetId = 100 ORDER BY Field"));
        // which source set a field last, as recognition asks before it replaces a value; a field never logged was set by none
        Assert.Equal((true, false, false), ((bool)Past("LastSourceIs", 100, AssetField.OS_NAME, AssetChangeSource.Recognition)!,
            (bool)Past("LastSourceIs", 100, AssetField.OS_NAME, AssetChangeSource.Scan)!, (bool)Past("LastSourceIs", 100, AssetField.MODEL, AssetChangeSource.Recognition)!));
    }

    [Fact]
    public void The_upgrade_logs_what_recognition_gave_the_assets_it_recognised_as_set_by_recognition()
    {
        // behind the licence and recognition-server checks of CreateAssetChangeLog.Execute: the work it then runs
        Assert.NotNull(SavePipelineTests.Wiring);
        Sql(Db, "INSERT INTO tblAssets (AssetID, AssetUnique, AssetName, AssetType, OScode, Mac) VALUES " +
            "(110, 'rec110', 'rec110', 0, 'Debian 12', '02:00:00:00:01:10'), (111, 'rec111', 'rec111', 0, 'Windows 11', '02:00:00:00:01:11'), (112, 'norec', 'norec', 0, 'Debian 12', '02:00:00:00:01:12');" +
            "INSERT INTO tblDeviceRecognition (MacAddress, Type, OsName) VALUES ('02:00:00:00:01:10', 0, 'Debian 12'), ('02:00:00:00:01:11', 0, 'Windows 10')");
        DiContainer.GetInstance<PrineMex.UpgradeActions.ICreateAssetChangeLog>().CreateAssetChangeLogForExistingAssets();

        // each field the recognition gave (its value still the asset's) is logged as recognition's; an asset without recognition gets none
        Assert.Equal("110\tASSET_TYPE\tRecognition\t0\n110\tOS_NAME\tRecognition\tDebian 12\n111\tASSET_TYPE\tRecognition\t0",
            Sql(Db, "SELECT AssetId, Field, Source, NewValue FROM tblAssetChangeLog WHERE AssetId BETWEEN 110 AND 112 ORDER BY AssetId, Field"));
    }
}
