// The stored AD groups (tblADGroups, the group subtype of tblADObjects) for the AD group cleanup.
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using PrineMex.AdCleanup;
using PrineMex.BL.MacAddress;
using PrineMex.DL;

namespace PrineMex.BL.Aix;

public partial class AdGroupManager : PrineMex.IBL.ActiveDirectory.IAdGroupManager
{
    // the stored AD groups with their AD object
    public List<AdGroup> GetAllIncludingAdObjects(DatabaseContext context) =>
        context.Database.SqlQueryRaw<AdObject>(
            "SELECT tblADObjects.ADObjectID AS Id, tblADObjects.Domain, tblADObjects.sAMAccountName AS SamAccountName FROM tblADGroups INNER JOIN tblADObjects ON tblADObjects.ADObjectID = tblADGroups.ADObjectID")
        .AsEnumerable().Select(o => new AdGroup { AdObject = o }).ToList();

    /// <summary>The group goes with its AD object, its memberships (as group and as member) and the manager links to it.</summary>
    public void Remove(AdGroup adGroup, DatabaseContext context)
    {
        if (adGroup?.AdObject == null) return;
        var (db, conn) = AssetMacAddressManager.Open(context);
        db.ExecuteNonQuery(conn, "DELETE FROM tblADGroups WHERE ADObjectID = @Id", db.NewDBParameter("@Id", adGroup.AdObject.Id));
        AdObjectRemoval.Remove(db, conn, adGroup.AdObject.Id);
    }
}
