// [SVC-7] A computer account's BitLocker recovery keys in tblBitLockerRecoveryKeys, under the asset its tblADComputers row ties it to.
using System.Collections.Generic;
using PrineMex.BL.MacAddress;

namespace PrineMex.DL.Repositories.ActiveDirectory;

public partial class BitLockerRecoveryKeyRepository
{
    public BitLockerRecoveryKeyRepository(PrineMex.DL.Toolkit.DbContextFactory arg0) { }

    public void AddAndSave(List<PrineMex.Domain.ActiveDirectory.BitLockerRecoveryKey> bitLockerRecoveryKeys, DatabaseContext dbContext)
    {
        var (db, conn) = AssetMacAddressManager.Open(dbContext);
        foreach (var key in bitLockerRecoveryKeys)
            db.ExecuteNonQuery(conn, "INSERT IGNORE INTO tblBitLockerRecoveryKeys (AssetID, RecoveryKey, WhenCreated) SELECT AssetID, @key, NOW() FROM tblADComputers WHERE ADObjectID = @id",
                db.NewDBParameter("@id", key.AdObjectId), db.NewDBParameter("@key", key.RecoveryKey));
    }

    public void RemoveByAdObjectId(int objectId, DatabaseContext dbContext)
    {
        var (db, conn) = AssetMacAddressManager.Open(dbContext);
        db.ExecuteNonQuery(conn, "DELETE FROM tblBitLockerRecoveryKeys WHERE AssetID IN (SELECT AssetID FROM tblADComputers WHERE ADObjectID = @id)", db.NewDBParameter("@id", objectId));
    }
}
