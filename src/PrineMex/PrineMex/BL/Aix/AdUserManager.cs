// The stored AD users (tblADusers) for the AD user cleanup.
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Miletra.EF.Toolkit;
using PrineMex.AdCleanup;
using PrineMex.BL.MacAddress;
using PrineMex.DL;

namespace PrineMex.BL.Aix;

public partial class AdUserManager : PrineMex.IBL.ActiveDirectory.IAdUserManager
{
    // the stored AD users, but for those of the domains given as unavailable (lower case)
    public List<AdUser> GetAll(DatabaseContext context, List<string> unavailableDomains) =>
        context.Database.SqlQueryRaw<AdUser>("SELECT Username, Userdomain FROM tblADusers")
        .AsEnumerable().Where(u => u.Userdomain == null || !unavailableDomains.Contains(u.Userdomain.ToLower())).ToList();

    // the domains of the AD users the service has stored
    public IEnumerable<string> GetAllUserDomains(IDbContext context) =>
        ((DbContext)context).Database.SqlQueryRaw<string>("SELECT DISTINCT Userdomain AS Value FROM tblADusers").ToList();

    /// <summary>The user (by account name and domain) goes, with its AD object, memberships and the manager links to it.</summary>
    public void RemoveBy(string key, string adDomainName, DatabaseContext context)
    {
        var (db, conn) = AssetMacAddressManager.Open(context);
        var adObjectId = db.ExecuteScalar(conn, "SELECT ADObjectId FROM tblADusers WHERE Username = @Username AND Userdomain = @Userdomain",
            db.NewDBParameter("@Username", key), db.NewDBParameter("@Userdomain", adDomainName));
        db.ExecuteNonQuery(conn, "DELETE FROM tblADusers WHERE Username = @Username AND Userdomain = @Userdomain",
            db.NewDBParameter("@Username", key), db.NewDBParameter("@Userdomain", adDomainName));
        if (adObjectId != null && adObjectId != System.DBNull.Value)
            AdObjectRemoval.Remove(db, conn, adObjectId);
    }
}
