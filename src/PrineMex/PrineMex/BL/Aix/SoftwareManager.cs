using System.Data;
using PrineMex.Domain.MsStore;
using PrineMex.DL.Infrastructure;

namespace PrineMex.BL.Aix;

/// <summary>The Windows software rows of an asset (tblSoftware, by asset and tblSoftwareUni.SoftID) as the software scan reads and writes them.</summary>
public partial class SoftwareManager
{
    internal static IDbConnection Connection(Miletra.EF.Toolkit.IDbContext context) =>
        Microsoft.EntityFrameworkCore.RelationalDatabaseFacadeExtensions.GetDbConnection(((Microsoft.EntityFrameworkCore.DbContext)context).Database);

    private static IDbDataParameter P(string name, object value) => DB.Instance.NewDBParameter(name, value ?? DBNull.Value);

    /// <summary>The duplicate cleanup: a program stands once per asset and user scope (softID, CurrentUser), as the software save
    /// matches its rows; of more rows the last changed one stays. At most <paramref name="maxAmountOfIdsToGet"/> assets a run; the rows removed.</summary>
    public int CleanUpSoftwareDuplicates(Miletra.EF.Toolkit.IDbContext dbContext, int maxAmountOfIdsToGet)
    {
        var conn = Connection(dbContext);
        DB.Instance.OpenConn(conn);
        using var duplicates = DB.Instance.ExecuteDataset(conn,
            "SELECT AssetID, softID, COALESCE(CurrentUser, 0) AS CurrentUser, COUNT(*) AS Copies FROM tblSoftware GROUP BY AssetID, softID, COALESCE(CurrentUser, 0) HAVING COUNT(*) > 1 ORDER BY AssetID");
        var assets = duplicates.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["AssetID"])).Distinct().Take(maxAmountOfIdsToGet).ToHashSet();
        var removed = 0;
        foreach (var row in duplicates.Rows.Cast<DataRow>().Where(r => assets.Contains(Convert.ToInt32(r["AssetID"]))))
        {
            removed += DB.Instance.ExecuteNonQuery(conn,
                "DELETE FROM tblSoftware WHERE AssetID = @AssetID AND softID = @SoftID AND COALESCE(CurrentUser, 0) = @CurrentUser ORDER BY LastChanged LIMIT @Extra",
                P("@AssetID", row["AssetID"]), P("@SoftID", row["softID"]), P("@CurrentUser", Convert.ToInt32(row["CurrentUser"])), P("@Extra", Convert.ToInt32(row["Copies"]) - 1));
        }
        return removed;
    }

    /// <summary>The duplicate cleanup of Mac applications: one row per asset, program (tblSoftwareUni) and path, as the Mac save matches
    /// them; of more rows the newest stays. At most <paramref name="maxAmountOfIdsToGet"/> assets a run; the rows removed.</summary>
    public int CleanUpMacApplicationDuplicates(Miletra.EF.Toolkit.IDbContext dbContext, int maxAmountOfIdsToGet)
    {
        var conn = Connection(dbContext);
        DB.Instance.OpenConn(conn);
        using var duplicates = DB.Instance.ExecuteDataset(conn,
            "SELECT DISTINCT AssetID FROM tblMacApplications GROUP BY AssetID, SoftwareUniID, Path HAVING COUNT(*) > 1 ORDER BY AssetID");
        var removed = 0;
        foreach (var assetId in duplicates.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["AssetID"])).Take(maxAmountOfIdsToGet))
        {
            removed += DB.Instance.ExecuteNonQuery(conn,
                "DELETE a FROM tblMacApplications a JOIN tblMacApplications b ON b.AssetID = a.AssetID AND b.SoftwareUniID <=> a.SoftwareUniID AND b.Path <=> a.Path AND b.AppID > a.AppID " +
                "WHERE a.AssetID = @AssetID", P("@AssetID", assetId));
        }
        return removed;
    }

    public IEnumerable<Software> GetWindowsSoftwareByAssetId(int assetIdNumeric, Miletra.EF.Toolkit.IDbContext dbContext)
    {
        using var rows = DB.Instance.ExecuteDataset(Connection(dbContext),
            "SELECT s.*, u.softwareName, u.SoftwarePublisher, u.OSType FROM tblSoftware s JOIN tblSoftwareUni u ON u.SoftID = s.softID WHERE s.AssetID = @AssetID",
            P("@AssetID", assetIdNumeric));
        return rows.Rows.Cast<DataRow>().Select(row => new Software
        {
            AssetId = assetIdNumeric, SoftwareUniId = Convert.ToInt32(row["softID"]), SoftwareVersion = row["softwareVersion"] as string,
            InstallDate = row["Installdate"] as DateTime?, InstallLocation = row["InstallLocation"] as string, MsStore = Convert.ToBoolean(row["MsStore"]),
            MSI = Convert.ToBoolean(row["MSI"]), CurrentUser = row["CurrentUser"] as bool? ?? (row["CurrentUser"] is DBNull ? null : Convert.ToBoolean(row["CurrentUser"])),
            Is32Bit = row["Is32Bit"] is DBNull ? null : Convert.ToBoolean(row["Is32Bit"]), CatalogSoftwareId = row["CatalogSoftwareId"] as long?,
            LastChanged = row["LastChanged"] as DateTime? ?? DateTime.MinValue,
            SoftwareUni = new PrineMex.Domain.Softwares.SoftwareUni
            {
                Id = Convert.ToInt32(row["softID"]), SoftwareName = row["softwareName"] as string, SoftwarePublisher = row["SoftwarePublisher"] as string,
                OSType = row["OSType"] is DBNull ? 0 : Convert.ToInt32(row["OSType"])
            }
        }).ToList();
    }

    public void BulkDeleteAndSaveWindowsSoftware(List<Software> softwareListToDelete, Miletra.EF.Toolkit.IDbContext dbContext)
    {
        foreach (var software in softwareListToDelete)
        {
            DB.Instance.ExecuteNonQuery(Connection(dbContext), "DELETE FROM tblSoftware WHERE AssetID = @AssetID AND softID = @SoftID AND COALESCE(CurrentUser, 0) = @CurrentUser",
                P("@AssetID", software.AssetId), P("@SoftID", software.SoftwareUniId), P("@CurrentUser", software.CurrentUser ?? false));
        }
    }

    public void BulkInsertAndSaveWindowsSoftware(List<Software> softwareListToAdd, Miletra.EF.Toolkit.IDbContext dbContext)
    {
        foreach (var software in softwareListToAdd)
        {
            DB.Instance.ExecuteNonQuery(Connection(dbContext), "INSERT INTO tblSoftware (AssetID, softID, softwareVersion, Installdate, InstallLocation, MsStore, MSI, CurrentUser, Is32Bit, CatalogSoftwareId, LastChanged) " +
                "VALUES (@AssetID, @SoftID, @Version, @Installdate, @InstallLocation, @MsStore, @MSI, @CurrentUser, @Is32Bit, @CatalogSoftwareId, @LastChanged)", Values(software));
        }
    }

    public void BulkUpdateAndSaveWindowsSoftware(List<Software> softwareListToUpdate, Miletra.EF.Toolkit.IDbContext dbContext)
    {
        foreach (var software in softwareListToUpdate)
        {
            DB.Instance.ExecuteNonQuery(Connection(dbContext), "UPDATE tblSoftware SET softID = @SoftID, softwareVersion = @Version, Installdate = @Installdate, InstallLocation = @InstallLocation, " +
                "MsStore = @MsStore, MSI = @MSI, Is32Bit = @Is32Bit, CatalogSoftwareId = @CatalogSoftwareId, LastChanged = @LastChanged " +
                "WHERE AssetID = @AssetID AND softID = @SoftID AND COALESCE(CurrentUser, 0) = @CurrentUser", Values(software));
        }
    }

    private static IDbDataParameter[] Values(Software software) =>
    [
        P("@AssetID", software.AssetId), P("@SoftID", software.SoftwareUniId), P("@Version", software.SoftwareVersion), P("@Installdate", software.InstallDate),
        P("@InstallLocation", software.InstallLocation), P("@MsStore", software.MsStore), P("@MSI", software.MSI), P("@CurrentUser", software.CurrentUser ?? false),
        P("@Is32Bit", software.Is32Bit), P("@CatalogSoftwareId", software.CatalogSoftwareId), P("@LastChanged", software.LastChanged)
    ];
}

public partial class SoftwareUniManager
{
    /// <summary>Gives the scanned program the id of its name and publisher in tblSoftwareUni, adding them when new.</summary>
    public void SetSoftwareUniId(Software softwareToScan, Miletra.EF.Toolkit.IDbContext dbContext)
    {
        var uni = softwareToScan.SoftwareUni;
        softwareToScan.SoftwareUniId = DB.Instance.GetUniqueKey(SoftwareManager.Connection(dbContext), "tblSoftwareUni", "SoftID",
            DB.Instance.NewDBParameter("@softwareName", uni.SoftwareName), DB.Instance.NewDBParameter("@SoftwarePublisher", uni.SoftwarePublisher ?? string.Empty),
            DB.Instance.NewDBParameter("@OSType", uni.OSType));
        uni.Id = softwareToScan.SoftwareUniId;
    }

    /// <summary>The id of a software name (by publisher and OS type) in tblSoftwareUni, added when new: a Linux package's name.</summary>
    public dynamic GetSoftwareUniId(object name, object arg1, int arg2, object arg3, object arg4)
    {
        using var connection = DB.Instance.NewDbConnection();
        DB.Instance.OpenConn(connection);
        return DB.Instance.GetUniqueKey(connection, "tblSoftwareUni", "SoftID", DB.Instance.NewDBParameter("@softwareName", name),
            DB.Instance.NewDBParameter("@SoftwarePublisher", arg1 ?? string.Empty), DB.Instance.NewDBParameter("@OSType", arg2));
    }
}
