// tblEchoAssets: an agent (by the key it sends) with its group and the asset its scans were saved to; tblEchoGroups: its
// groups (the default one made at start); tblEchoRelayConfig: the installation's relay, read through EchoRelayConfigManager.
using System;
using System.Data;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Miletra.EF.Toolkit;
using PrineMex.BL.Echo.Enums;
using PrineMex.Domain.Echo;

namespace PrineMex.DL.Repositories;

public partial class EchoAssetRepository : IRepository, global::PrineMex.IDL.Echo.IEchoAssetRepository
{
    private const string Columns = "SELECT LsAgentAssetID, LsAgentGroupID, AssetID, ComputerUnique, Status, Created, LastChanged, AssetType, Version FROM tblEchoAssets ";

    public EchoAsset AddAndSave(object lsAgentAsset, IDbContext dbContext)
    {
        var echoAsset = (EchoAsset)lsAgentAsset;
        var (db, conn) = EchoDb.Open(dbContext);
        db.ExecuteNonQuery(conn, "INSERT INTO tblEchoAssets (LsAgentAssetID, LsAgentGroupID, AssetID, ComputerUnique, Status, Created, LastChanged, AssetType, Version) " +
            "VALUES (@Id, @GroupId, @AssetID, @ComputerUnique, @Status, @Created, @LastChanged, @AssetType, @Version)", Parameters(db, echoAsset));
        return echoAsset;
    }

    public EchoAsset FindByAssetId(int assetId, IDbContext dbContext) => Find(dbContext, "WHERE AssetID = @Key", assetId);

    public dynamic FindById(Guid assetKey, IDbContext dbContext) => Find(dbContext, "WHERE LsAgentAssetID = @Key", assetKey.ToString());

    public void RemoveAndSave(object existingEchoAsset, IDbContext dbContext) => RemoveById(((EchoAsset)existingEchoAsset).Id, dbContext);

    public void RemoveById(Guid echoAssetId, IDbContext dbContext)
    {
        var (db, conn) = EchoDb.Open(dbContext);
        db.ExecuteNonQuery(conn, "DELETE FROM tblEchoAssets WHERE LsAgentAssetID = @Id", db.NewDBParameter("@Id", echoAssetId.ToString()));
    }

    public EchoAsset UpdateAndSave(object existingEchoAsset, IDbContext dbContext)
    {
        var echoAsset = (EchoAsset)existingEchoAsset;
        var (db, conn) = EchoDb.Open(dbContext);
        db.ExecuteNonQuery(conn, "UPDATE tblEchoAssets SET LsAgentGroupID = @GroupId, AssetID = @AssetID, ComputerUnique = @ComputerUnique, Status = @Status, " +
            "Created = @Created, LastChanged = @LastChanged, AssetType = @AssetType, Version = @Version WHERE LsAgentAssetID = @Id", Parameters(db, echoAsset));
        return echoAsset;
    }

    public void UpdateAssetId(object echoAsset, int assetId, IDbContext dbContext)
    {
        var asset = (EchoAsset)echoAsset;
        asset.AssetID = assetId;
        var (db, conn) = EchoDb.Open(dbContext);
        db.ExecuteNonQuery(conn, "UPDATE tblEchoAssets SET AssetID = @AssetID WHERE LsAgentAssetID = @Id",
            db.NewDBParameter("@AssetID", assetId), db.NewDBParameter("@Id", asset.Id.ToString()));
    }

    private static EchoAsset Find(IDbContext dbContext, string where, object key)
    {
        var (db, conn) = EchoDb.Open(dbContext);
        var row = db.ExecuteDataset(conn, Columns + where, db.NewDBParameter("@Key", key)).AsEnumerable().FirstOrDefault();
        return row == null ? null : new EchoAsset
        {
            Id = Guid.Parse(row["LsAgentAssetID"].ToString()),
            EchoGroupID = Guid.Parse(row["LsAgentGroupID"].ToString()),
            AssetID = row["AssetID"] is DBNull ? null : Convert.ToInt32(row["AssetID"]),
            ComputerUnique = row["ComputerUnique"] is DBNull ? null : row["ComputerUnique"],
            Status = (EchoAssetStatus)Convert.ToInt32(row["Status"]),
            Created = row["Created"] is DBNull ? null : row["Created"],
            LastChanged = row["LastChanged"] is DBNull ? null : row["LastChanged"],
            AssetType = row["AssetType"] is DBNull ? null : row["AssetType"],
            Version = row["Version"] as string
        };
    }

    private static IDbDataParameter[] Parameters(PrineMex.DL.Infrastructure.DB db, EchoAsset echoAsset) =>
    [
        db.NewDBParameter("@Id", echoAsset.Id.ToString()), db.NewDBParameter("@GroupId", echoAsset.EchoGroupID.ToString()),
        db.NewDBParameter("@AssetID", (object)echoAsset.AssetID ?? DBNull.Value), db.NewDBParameter("@ComputerUnique", echoAsset.ComputerUnique?.ToString() ?? (object)DBNull.Value),
        db.NewDBParameter("@Status", (int)echoAsset.Status), db.NewDBParameter("@Created", echoAsset.Created ?? DBNull.Value),
        db.NewDBParameter("@LastChanged", echoAsset.LastChanged ?? DBNull.Value), db.NewDBParameter("@AssetType", echoAsset.AssetType?.ToString() ?? (object)DBNull.Value),
        db.NewDBParameter("@Version", (object)echoAsset.Version ?? DBNull.Value)
    ];
}

public partial class EchoGroupRepository : IRepository, global::PrineMex.IDL.Echo.IEchoGroupRepository
{
    /// <summary>The default group (made at start by EchoGroupManager.CreateDefaultEchoGroup); Guid.Empty when there is none.</summary>
    public Guid GetDefaultGroupId(IDbContext dbContext)
    {
        var (db, conn) = EchoDb.Open(dbContext);
        var id = db.ExecuteScalar(conn, "SELECT LsAgentGroupID FROM tblEchoGroups WHERE IsDefault = 1");
        return id == null || id is DBNull ? Guid.Empty : Guid.Parse(id.ToString());
    }
}

public partial class EchoRelayConfigRepository : IRepository, global::PrineMex.IDL.Echo.IEchoRelayConfigRepository
{
    public dynamic GetEchoRelayConfig(IDbContext dbContext, object arg1) => new PrineMex.BL.Echo.EchoRelayConfigManager().GetEchoRelayConfig(dbContext, (string)arg1);
}

internal static class EchoDb
{
    internal static (PrineMex.DL.Infrastructure.DB, IDbConnection) Open(IDbContext context)
    {
        var conn = ((DbContext)context).Database.GetDbConnection();
        var db = PrineMex.DL.Infrastructure.DB.Instance;
        db.OpenConn(conn);
        return (db, conn);
    }
}
