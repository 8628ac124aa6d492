// Removal of a stored AD object (tblADObjects) with its memberships and the manager links to it, in the order 128's
// ActiveDirectory.Synchronization removes a replaced computer object.
using System.Data;
using PrineMex.DL.Infrastructure;

namespace PrineMex.BL.Aix;

internal static class AdObjectRemoval
{
    internal static void Remove(DB db, IDbConnection conn, object adObjectId)
    {
        db.ExecuteNonQuery(conn, "DELETE FROM tblADMembership WHERE ChildAdObjectID = @Id OR ParentAdObjectID = @Id", db.NewDBParameter("@Id", adObjectId));
        db.ExecuteNonQuery(conn, "UPDATE tblADusers SET ManagerADObjectId = NULL WHERE ManagerADObjectId = @Id", db.NewDBParameter("@Id", adObjectId));
        db.ExecuteNonQuery(conn, "UPDATE tblADGroups SET ManagerADObjectId = NULL WHERE ManagerADObjectId = @Id", db.NewDBParameter("@Id", adObjectId));
        db.ExecuteNonQuery(conn, "DELETE FROM tblADObjects WHERE ADObjectID = @Id", db.NewDBParameter("@Id", adObjectId));
    }
}
