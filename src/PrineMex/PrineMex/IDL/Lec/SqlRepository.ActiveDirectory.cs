using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using PrineMex.DL.Infrastructure;

namespace PrineMex.IDL.Lec;

/// <summary>The Active Directory rows the AD objects write: tblADObjects, tblADMembership (parent/child), tblADComputers (asset link).</summary>
public partial class SqlRepository
{
    private static int ToId(object value) => value == null || value == DBNull.Value ? -1 : Convert.ToInt32(value);

    /// <summary>The object with this sAMAccountName in this domain; -1 when there is none.</summary>
    public int GetAdObjectId(DB instance, IDbConnection sqlConnection, string samAccountName, string domain) =>
        ToId(instance.ExecuteScalar(sqlConnection, "SELECT ADObjectID FROM tblADObjects WHERE sAMAccountName=@sAMAccountName AND Domain=@Domain",
            instance.NewDBParameter("@sAMAccountName", samAccountName), instance.NewDBParameter("@Domain", domain)));

    public void UpdateAdObjectLastScanned(DB instance, IDbConnection sqlConnection, int objectId) =>
        instance.ExecuteNonQuery(sqlConnection, "UPDATE tblADObjects SET LastScanned=GETDATE() WHERE ADObjectID=@ADObjectID", instance.NewDBParameter("@ADObjectID", objectId));

    /// <summary>The asset with this AssetUnique; -1 when there is none.</summary>
    public int GetAssetIdForAssetUnique(DB instance, string assetUnique) =>
        ToId(instance.ExecuteScalar("SELECT AssetID FROM tblAssets WHERE AssetUnique=@AssetUnique", instance.NewDBParameter("@AssetUnique", assetUnique)));

    /// <summary>Inserts the membership when both objects still exist; the rows inserted (0 when one was removed).</summary>
    public int InsertAdObjectRelation(DB instance, IDbConnection conn, int parent, int child) =>
        instance.ExecuteNonQuery(conn, "INSERT INTO tblADMembership (ParentAdObjectID, ChildAdObjectID) SELECT ADObjectID, @Child FROM tblADObjects WHERE ADObjectID=@Parent AND EXISTS (SELECT 1 FROM tblADObjects WHERE ADObjectID=@Child)",
            instance.NewDBParameter("@Parent", parent), instance.NewDBParameter("@Child", child));

    public void DeleteAdObjectRelation(DB instance, IDbConnection conn, int parent, int child) =>
        instance.ExecuteNonQuery(conn, "DELETE FROM tblADMembership WHERE ParentAdObjectID=@Parent AND ChildAdObjectID=@Child",
            instance.NewDBParameter("@Parent", parent), instance.NewDBParameter("@Child", child));

    /// <summary>Removes the asset's link to another computer object; the ids of the objects unlinked.</summary>
    public IEnumerable<int> RemoveStaleAdComputerRowsForAsset(DB instance, IDbConnection conn, int objectId, int assetId)
    {
        var stale = instance.ExecuteDataset(conn, "SELECT ADObjectID FROM tblADComputers WHERE AssetID=@AssetID AND ADObjectID<>@ADObjectID",
            instance.NewDBParameter("@AssetID", assetId), instance.NewDBParameter("@ADObjectID", objectId)).Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r[0])).ToList();
        if (stale.Count > 0)
            instance.ExecuteNonQuery(conn, "DELETE FROM tblADComputers WHERE AssetID=@AssetID AND ADObjectID<>@ADObjectID",
                instance.NewDBParameter("@AssetID", assetId), instance.NewDBParameter("@ADObjectID", objectId));
        return stale;
    }

    /// <summary>Links the asset to the computer object (its tblADComputers row, made when missing).</summary>
    public void SetAdObjectForAdComputer(DB instance, IDbConnection conn, int objectId, int assetId)
    {
        if (instance.ExecuteNonQuery(conn, "UPDATE tblADComputers SET ADObjectID=@ADObjectID WHERE AssetID=@AssetID",
                instance.NewDBParameter("@ADObjectID", objectId), instance.NewDBParameter("@AssetID", assetId)) == 0)
            instance.ExecuteNonQuery(conn, "INSERT INTO tblADComputers (AssetID, ADObjectID) VALUES (@AssetID, @ADObjectID)",
                instance.NewDBParameter("@AssetID", assetId), instance.NewDBParameter("@ADObjectID", objectId));
    }

    /// <summary>Links the directory user's tblADusers row to its object.</summary>
    public void UpdateAdObjectId(DB db, IDbConnection conn, int adObjectId, string samAccountName, string domain) =>
        db.ExecuteNonQuery(conn, "UPDATE tblADusers SET ADObjectId=@ADObjectId WHERE Username=@Username AND Userdomain=@Userdomain",
            db.NewDBParameter("@ADObjectId", adObjectId), db.NewDBParameter("@Username", samAccountName), db.NewDBParameter("@Userdomain", domain));

    /// <summary>How many users already have this e-mail address.</summary>
    public int GetEmailAddressCount(DB db, IDbConnection conn, string email) =>
        Convert.ToInt32(db.ExecuteScalar(conn, "SELECT COUNT(*) FROM htblusers WHERE email=@email", db.NewDBParameter("@email", email)));

    public void SetEmailForUser(DB db, IDbConnection conn, string email, int userId) =>
        db.ExecuteNonQuery(conn, "UPDATE htblusers SET email=@email WHERE userid=@userid", db.NewDBParameter("@email", email), db.NewDBParameter("@userid", userId));

    /// <summary>The memberships the object is in, as parent or child (ChildAdObjectID, ParentAdObjectID).</summary>
    public DataTable GetAdObjectRelations(DB instance, IDbConnection conn, int objectId) =>
        instance.ExecuteDataset(conn, "SELECT ChildAdObjectID, ParentAdObjectID FROM tblADMembership WHERE ParentAdObjectID=@ADObjectID OR ChildAdObjectID=@ADObjectID",
            instance.NewDBParameter("@ADObjectID", objectId));

    /// <summary>The manager links the object is in, as managed object or manager (ADObjectID, ManagerADObjectId), from the three
    /// tables that carry a manager.</summary>
    public DataTable GetAdObject(DB instance, IDbConnection conn, int objectId) =>
        instance.ExecuteDataset(conn, string.Join(" UNION ALL ", new[] { "tblADUsers", "tblADGroups", "tblADComputers" }.Select(table =>
                $"SELECT ADObjectID, ManagerADObjectId FROM {table} WHERE ManagerADObjectId IS NOT NULL AND (ADObjectID=@ADObjectID OR ManagerADObjectId=@ADObjectID)")),
            instance.NewDBParameter("@ADObjectID", objectId));

    /// <summary>Sets the object's manager in its subtype table while the manager still exists in tblADObjects; the rows updated.</summary>
    public int SetAdObjectManager(DB instance, IDbConnection conn, string subtypeTableName, int objectId, int managerObjectId) =>
        instance.ExecuteNonQuery(conn, "UPDATE " + subtypeTableName + " SET ManagerADObjectId=@Manager WHERE ADObjectID=@ADObjectID AND EXISTS (SELECT 1 FROM tblADObjects WHERE ADObjectID=@Manager)",
            instance.NewDBParameter("@Manager", managerObjectId), instance.NewDBParameter("@ADObjectID", objectId));
}
