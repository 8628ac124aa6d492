using System;
using System.Data;
using System.Linq;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain.Scanning;
using PrineMex.Logging;

namespace Miletra.PassiveScanning.Domain.Parsers;

/// <summary>
/// Merges an asset found to be the same device as another into it (the Windows scan's renamed computer, Hyper-V guest, Azure, OT and
/// active-scan duplicates, before the caller deletes the merged one): what people added to the merged asset (comments, documents,
/// relations, asset groups, the custom fields the kept asset leaves empty) moves to the kept one, which gets the merge's comment.
/// </summary>
public partial class AssetMerger : PrineMex.IDL.Keyboard.IAssetMerger
{
    private const string AddedBy = "Miletra";

    // the user-kept fields of tblAssetCustom the kept asset takes from the merged one where it has none
    private static readonly string[] CustomFields = Enumerable.Range(1, 20).Select(i => "Custom" + i)
        .Concat(new[] { "Location", "Building", "Department", "Branchoffice", "BarCode", "Contact", "OrderNumber", "Comments", "PurchaseDate", "Warrantydate" }).ToArray();

    public void MergeAssets(object assetIdNumeric, object arg1, IDbConnection conn) => Merge(Convert.ToInt32(assetIdNumeric), Convert.ToInt32(arg1), conn);

    public void MergeAssets(int id, object assetIdNumeric, IDbConnection conn, string arg3)
    {
        var keep = Convert.ToInt32(assetIdNumeric);
        Merge(id, keep, conn);
        AddComment(keep, arg3, conn);
    }

    public void AddMergeLoggingAndComment(IScanningAsset remove, IScanningAsset keep, IDbConnection conn, object arg3)
    {
        Logger.LogSection(LogSection.ASSET_MERGING, LogLevel.INFO, keep, $"Merging asset {remove.AssetID} ({remove.AssetUnique}) into asset {keep.AssetID} ({keep.AssetUnique})");
        AddComment(keep.AssetIdNumeric, arg3?.ToString(), conn);
    }

    public void LogWindowsAssetsToMerge(object e, DataRow arg1)
    {
        var asset = (IScanningAsset)e;
        Logger.LogSection(LogSection.ASSET_MERGING, LogLevel.INFO, asset, $"Asset to merge with {asset.AssetUnique} (AssetID {asset.AssetID}): AssetID {arg1["AssetID"]}"
            + (arg1.Table.Columns.Contains("AssetUnique") ? $", {arg1["AssetUnique"]}" : ""));
    }

    private static void Merge(int from, int keep, IDbConnection conn)
    {
        if (from <= 0 || keep <= 0 || from == keep)
            return;
        var db = DB.Instance;
        IDbDataParameter[] Ids() => new[] { db.NewDBParameter("@From", from), db.NewDBParameter("@Keep", keep) };
        db.ExecuteNonQuery(conn, "UPDATE tblAssetComments SET AssetID = @Keep WHERE AssetID = @From", Ids());
        db.ExecuteNonQuery(conn, "UPDATE tblAssetDocs SET AssetID = @Keep WHERE AssetID = @From", Ids());
        db.ExecuteNonQuery(conn, "UPDATE tblAssetUserRelations SET AssetID = @Keep WHERE AssetID = @From", Ids());
        // a relation between the two assets would become one of the kept asset with itself: it goes with the merged asset
        db.ExecuteNonQuery(conn, "UPDATE tblAssetRelations SET ParentAssetID = @Keep WHERE ParentAssetID = @From AND ChildAssetID <> @Keep", Ids());
        db.ExecuteNonQuery(conn, "UPDATE tblAssetRelations SET ChildAssetID = @Keep WHERE ChildAssetID = @From AND ParentAssetID <> @Keep", Ids());
        using (var groups = db.ExecuteDataset(conn, "SELECT AssetGroupID FROM tblAssetGroupLink WHERE AssetID = @From AND AssetGroupID NOT IN (SELECT AssetGroupID FROM tblAssetGroupLink WHERE AssetID = @Keep)", Ids()))
            foreach (DataRow group in groups.Rows)
                db.ExecuteNonQuery(conn, "INSERT INTO tblAssetGroupLink (AssetID, AssetGroupID) VALUES (@Keep, @Group)", db.NewDBParameter("@Keep", keep), db.NewDBParameter("@Group", group["AssetGroupID"]));

        using var custom = db.ExecuteDataset(conn, "SELECT * FROM tblAssetCustom WHERE AssetID IN (@From, @Keep)", Ids());
        var merged = custom.Rows.Cast<DataRow>().FirstOrDefault(r => Convert.ToInt32(r["AssetID"]) == from);
        var kept = custom.Rows.Cast<DataRow>().FirstOrDefault(r => Convert.ToInt32(r["AssetID"]) == keep);
        if (merged == null || kept == null)
            return;
        var fields = CustomFields.Where(f => custom.Columns.Contains(f) && IsEmpty(kept[f]) && !IsEmpty(merged[f])).ToList();
        if (fields.Count == 0)
            return;
        var parameters = fields.Select((f, i) => db.NewDBParameter("@V" + i, merged[f])).Append(db.NewDBParameter("@Keep", keep)).ToArray();
        db.ExecuteNonQuery(conn, "UPDATE tblAssetCustom SET " + string.Join(", ", fields.Select((f, i) => f + " = @V" + i)) + " WHERE AssetID = @Keep", parameters);
    }

    private static bool IsEmpty(object value) => value == DBNull.Value || value is string text && string.IsNullOrWhiteSpace(text);

    private static void AddComment(int assetId, string comment, IDbConnection conn)
    {
        if (assetId <= 0 || string.IsNullOrWhiteSpace(comment))
            return;
        var db = DB.Instance;
        db.ExecuteNonQuery(conn, "INSERT INTO tblAssetComments (AssetID, Comment, AddedBy) VALUES (@AssetID, @Comment, @AddedBy)",
            db.NewDBParameter("@AssetID", assetId), db.NewDBParameter("@Comment", comment), db.NewDBParameter("@AddedBy", AddedBy));
    }
}
