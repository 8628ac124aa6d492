using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain.Enums;

namespace Miletra.PassiveScanning.Domain.Parsers;

/// <summary>
/// The asset change log (tblAssetChangeLog): a row per field of an asset a save changed (type, OS name, version and build in
/// tblAssets; model, manufacturer and serial number in tblAssetCustom), with the value before and after and the source that set it
/// (the field's entry in the change sources the scan gathered, else the scan's own). Recognition reads which source set a field
/// last before it replaces it. Logs are kept only when the licence allows recognition and this server recognises assets (as
/// CreateAssetChangeLog decides); otherwise the save just runs.
/// </summary>
public partial class AssetChangeTracker : PrineMex.IBL.AssetChangeLog.IAssetChangeTracker
{
    private static bool KeepsChangeLogs => global::ServiceStart.ScanConfig.LicenseCache.License.HasAccessToFeatures() && global::ServiceStart.ScanConfig.TsysAsServersCache.ThisServer.EnableAssetRecognition;

    private static readonly (AssetField Field, string Column)[] AssetFields =
        { (AssetField.ASSET_TYPE, "Assettype"), (AssetField.OS_NAME, "OScode"), (AssetField.OS_VERSION, "Version"), (AssetField.OS_BUILD, "BuildNumber") };
    private static readonly (AssetField Field, string Column)[] CustomFields =
        { (AssetField.MODEL, "Model"), (AssetField.MANUFACTURER, "Manufacturer"), (AssetField.SERIAL_NUMBER, "Serialnumber") };

    public void AddChangeLogForChangedAsset(DataRow dr, object assetIdNumeric, object softwareDetectionScan, Action saveAction, Dictionary<AssetField, AssetChangeSource> changeSourceTypes)
    {
        if (KeepsChangeLogs) TrackRow(AssetFields, dr, assetIdNumeric, softwareDetectionScan, saveAction, changeSourceTypes);
        else saveAction();
    }

    public void AddChangeLogForChangedAsset(object id, object recognition, Action arg2, Dictionary<AssetField, AssetChangeSource> fieldChanges)
    {
        if (KeepsChangeLogs) TrackSaved("tblAssets", AssetFields, id, recognition, arg2, fieldChanges);
        else arg2();
    }

    // the computer scan's rows before it (it saved them itself): its changes are logged as the scan's
    public void AddChangeLogForChangedAsset(PrineMex.Domain.Asset asset, PrineMex.Domain.AssetCustom assetCustom)
    {
        if (!KeepsChangeLogs || asset == null)
            return;
        var before = new Dictionary<AssetField, object>
        {
            [AssetField.ASSET_TYPE] = (int)asset.Assettype, [AssetField.OS_NAME] = asset.OScode, [AssetField.OS_VERSION] = asset.Version, [AssetField.OS_BUILD] = asset.BuildNumber,
            [AssetField.MODEL] = assetCustom?.Model, [AssetField.MANUFACTURER] = assetCustom?.Manufacturer, [AssetField.SERIAL_NUMBER] = assetCustom?.Serialnumber
        };
        var after = Read("tblAssets", AssetFields, asset.Id).Concat(Read("tblAssetCustom", CustomFields, asset.Id)).ToDictionary(p => p.Key, p => p.Value);
        Log(asset.Id, before, after, _ => AssetChangeSource.Scan);
    }

    public void AddChangeLogForChangedAssetCustom(DataRow row, object assetIdNumeric, object softwareDetectionScan, Action updateChangesAction, Dictionary<AssetField, AssetChangeSource> changeSourceTypes)
    {
        if (KeepsChangeLogs) TrackRow(CustomFields, row, assetIdNumeric, softwareDetectionScan, updateChangesAction, changeSourceTypes);
        else updateChangesAction();
    }

    public void AddChangeLogForChangedAssetCustom(object id, object recognition, Func<PrineMex.Domain.AssetCustom> dbAction, Dictionary<AssetField, AssetChangeSource> fieldChanges)
    {
        if (KeepsChangeLogs) TrackSaved("tblAssetCustom", CustomFields, id, recognition, () => dbAction(), fieldChanges);
        else dbAction();
    }

    public void AddChangeLogForNewAsset(DataRow dr, object assetIdNumeric, object softwareDetectionScan, Dictionary<AssetField, AssetChangeSource> changeSourceTypes)
    {
        if (KeepsChangeLogs) TrackRow(AssetFields, dr, assetIdNumeric, softwareDetectionScan, null, changeSourceTypes);
    }

    public void AddChangeLogForNewAssetCustom(DataRow row, object assetIdNumeric, object softwareDetectionScan, Dictionary<AssetField, AssetChangeSource> changeSourceTypes)
    {
        if (KeepsChangeLogs) TrackRow(CustomFields, row, assetIdNumeric, softwareDetectionScan, null, changeSourceTypes);
    }

    // at the upgrade (its caller checks the licence and the server): the asset's fields that hold what recognition gave it, as set by it
    public void CreateChangeLogsForExistingAsset(PrineMex.Domain.Asset item2, object arg1, Miletra.EF.Toolkit.IDbContext context)
    {
        var recognition = (PrineMex.Domain.Mac.IRecognitionData)arg1;
        var given = new Dictionary<AssetField, object>
        {
            [AssetField.ASSET_TYPE] = recognition.Type == item2.Assettype ? (int)item2.Assettype : null,
            [AssetField.OS_NAME] = recognition.OsName == item2.OScode ? item2.OScode : null,
            [AssetField.OS_VERSION] = recognition.OsVersion == item2.Version ? item2.Version : null,
            [AssetField.OS_BUILD] = recognition.OsBuild == item2.BuildNumber ? item2.BuildNumber : null
        };
        Log(item2.Id, new Dictionary<AssetField, object>(), given, _ => AssetChangeSource.Recognition);
    }

    // where no change logs are kept no log tells which source last set a field
    public bool IsAssetFieldUpdatedBySource(int assetId, AssetField field, AssetChangeSource x) => KeepsChangeLogs && LastSourceIs(assetId, field, x);

    private static bool LastSourceIs(int assetId, AssetField field, AssetChangeSource x)
    {
        var db = DB.Instance;
        using var conn = db.NewDbConnection();
        db.OpenConn(conn);
        using var last = db.ExecuteDataset(conn, "SELECT Source FROM tblAssetChangeLog WHERE AssetId = @AssetId AND Field = @Field ORDER BY Date DESC, Id DESC",
            db.NewDBParameter("@AssetId", assetId), db.NewDBParameter("@Field", field.ToString()));
        return last.Rows.Count > 0 && last.Rows[0]["Source"] as string == x.ToString();
    }

    /// <summary>A scan's row of the asset: the fields' values before the save (none for a new row) and after it.</summary>
    private static void TrackRow((AssetField Field, string Column)[] fields, DataRow row, object assetId, object source, Action save, Dictionary<AssetField, AssetChangeSource> sources)
    {
        var before = save == null ? new Dictionary<AssetField, object>() : Values(fields, row, row.HasVersion(DataRowVersion.Original) ? DataRowVersion.Original : DataRowVersion.Current);
        var after = Values(fields, row, DataRowVersion.Current);
        save?.Invoke();
        Log(Convert.ToInt32(assetId), before, after, field => sources != null && sources.TryGetValue(field, out var set) ? set : (AssetChangeSource)source);
    }

    /// <summary>A save of the fields named in the changes: the table's values before and after it.</summary>
    private static void TrackSaved(string table, (AssetField Field, string Column)[] fields, object id, object source, Action save, Dictionary<AssetField, AssetChangeSource> changes)
    {
        var assetId = Convert.ToInt32(id);
        var named = fields.Where(f => changes == null || changes.ContainsKey(f.Field)).ToArray();
        var before = Read(table, named, assetId);
        save();
        Log(assetId, before, Read(table, named, assetId), field => changes != null && changes.TryGetValue(field, out var set) ? set : (AssetChangeSource)source);
    }

    private static Dictionary<AssetField, object> Values((AssetField Field, string Column)[] fields, DataRow row, DataRowVersion version) =>
        fields.Where(f => row.Table.Columns.Contains(f.Column)).ToDictionary(f => f.Field, f => row[f.Column, version] is var value && value == DBNull.Value ? null : value);

    private static Dictionary<AssetField, object> Read(string table, (AssetField Field, string Column)[] fields, int assetId)
    {
        var db = DB.Instance;
        using var conn = db.NewDbConnection();
        db.OpenConn(conn);
        using var rows = db.ExecuteDataset(conn, "SELECT * FROM " + table + " WHERE AssetID = @AssetID", db.NewDBParameter("@AssetID", assetId));
        return rows.Rows.Count == 0 ? new Dictionary<AssetField, object>() : Values(fields, rows.Rows[0], DataRowVersion.Current);
    }

    private static void Log(int assetId, Dictionary<AssetField, object> before, Dictionary<AssetField, object> after, Func<AssetField, AssetChangeSource> sourceOf)
    {
        var db = DB.Instance;
        using var conn = db.NewDbConnection();
        db.OpenConn(conn);
        foreach (var (field, value) in after)
        {
            var (old, now) = (Text(before.GetValueOrDefault(field)), Text(value));
            if (now == old || now == null && !before.ContainsKey(field))
                continue;
            db.ExecuteNonQuery(conn, "INSERT INTO tblAssetChangeLog (AssetId, Date, Field, Source, OldValue, NewValue) VALUES (@AssetId, @Date, @Field, @Source, @OldValue, @NewValue)",
                db.NewDBParameter("@AssetId", assetId), db.NewDBParameter("@Date", DateTime.Now), db.NewDBParameter("@Field", field.ToString()),
                db.NewDBParameter("@Source", sourceOf(field).ToString()), db.NewDBParameter("@OldValue", (object)old ?? DBNull.Value), db.NewDBParameter("@NewValue", (object)now ?? DBNull.Value));
        }
    }

    private static string Text(object value) => value is Enum e ? Convert.ToInt32(e).ToString() : string.IsNullOrEmpty(value?.ToString()) ? null : value.ToString();
}
