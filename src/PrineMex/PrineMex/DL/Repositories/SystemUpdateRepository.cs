namespace PrineMex.DL.Repositories;

/// <summary>tsysupdate: the one row of change times; each scanning server's configuration refresh reloads a cache whose time differs.</summary>
public partial class SystemUpdateRepository : PrineMex.IDL.ISystemUpdateRepository, Miletra.EF.Toolkit.IRepository
{
    // stamps the item's change time in tsysupdate, so every scanning server reloads that cache on its next refresh
    void PrineMex.IDL.ISystemUpdateRepository.UpdateCacheItems(Miletra.EF.Toolkit.IDbContext @arg0, object @cloudConfiguration) =>
        Stamp(@arg0, (PrineMex.Domain.Enums.SystemUpdate)@cloudConfiguration, 0);

    // the item's change time set the given days from now (the upgrade's licence check: the licence is read again when its
    // warning shows, 7 days on)
    void PrineMex.IDL.ISystemUpdateRepository.UpdateCacheItemsWithOffset(Miletra.EF.Toolkit.IDbContext @dbContext, int @arg1, object @licenseChange) =>
        Stamp(@dbContext, (PrineMex.Domain.Enums.SystemUpdate)@licenseChange, @arg1);

    // the tsysupdate column of an item: the configuration refresh's name for it (ConfigUpdateItem) where the two differ
    private static string Column(PrineMex.Domain.Enums.SystemUpdate item) => item switch
    {
        PrineMex.Domain.Enums.SystemUpdate.TsysWarrantyApiKey => "WarrantyApiKeyLastModificationDate",
        PrineMex.Domain.Enums.SystemUpdate.LicenseChange => "License",
        _ => item.ToString()
    };

    private static void Stamp(Miletra.EF.Toolkit.IDbContext context, PrineMex.Domain.Enums.SystemUpdate item, int days)
    {
        var db = PrineMex.DL.Infrastructure.DB.Instance;
        var conn = Microsoft.EntityFrameworkCore.RelationalDatabaseFacadeExtensions.GetDbConnection(((Microsoft.EntityFrameworkCore.DbContext)context).Database);
        db.OpenConn(conn);
        db.ExecuteNonQuery(conn, "UPDATE tsysupdate SET " + Column(item) + " = DATEADD(day, @Days, GETDATE())", db.NewDBParameter("@Days", days));
    }
}
