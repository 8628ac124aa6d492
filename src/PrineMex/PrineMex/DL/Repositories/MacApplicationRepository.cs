using System.Data;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain.Mac;
using PrineMex.Domain.Softwares;

namespace PrineMex.DL.Repositories;

/// <summary>
/// The applications a Mac scan found, per asset (tblMacApplications), each pointing at its software (tblSoftwareUni.SoftID); the
/// row keeps the software's name in Name, which the web console lists. A row is one software at one path (MacApplicationComparer).
/// </summary>
public partial class MacApplicationRepository : Miletra.EF.Toolkit.IRepository, IMacApplicationRepository
{
    private static IDbDataParameter P(string name, object value) => DB.Instance.NewDBParameter(name, value ?? DBNull.Value);

    public List<MacApplication> GetByAssetIdWithSoftwareUnis(int assetId, Miletra.EF.Toolkit.IDbContext context)
    {
        using var rows = DB.Instance.ExecuteDataset(PrineMex.BL.Aix.SoftwareManager.Connection(context),
            "SELECT a.*, u.softwareName, u.SoftwarePublisher, u.OSType FROM tblMacApplications a LEFT JOIN tblSoftwareUni u ON u.SoftID = a.SoftwareUniID WHERE a.AssetID = @AssetID",
            P("@AssetID", assetId));
        return rows.Rows.Cast<DataRow>().Select(row => new MacApplication
        {
            AssetId = assetId, SoftwareUniId = row["SoftwareUniID"] is DBNull ? null : Convert.ToInt32(row["SoftwareUniID"]),
            Version = row["Version"] as string, Description = row["Description"] as string, Path = row["Path"] as string, InstallDate = row["InstallDate"] as DateTime?,
            RuntimeEnvironment = row["RuntimeEnvironment"] as string, Has64BitIntelCode = row["Has64BitIntelCode"] is DBNull ? null : Convert.ToBoolean(row["Has64BitIntelCode"]),
            CatalogSoftwareId = row["CatalogSoftwareId"] is DBNull ? null : Convert.ToInt64(row["CatalogSoftwareId"]), LastChanged = row["LastChanged"] as DateTime?,
            SoftwareUni = row["SoftwareUniID"] is DBNull ? null : new SoftwareUni
            {
                Id = Convert.ToInt32(row["SoftwareUniID"]), SoftwareName = row["softwareName"] as string ?? row["Name"] as string,
                SoftwarePublisher = row["SoftwarePublisher"] as string, OSType = row["OSType"] is DBNull ? 0 : Convert.ToInt32(row["OSType"])
            }
        }).ToList();
    }

    public void BulkDeleteAndSave(IEnumerable<MacApplication> macApplicationsToDelete, Miletra.EF.Toolkit.IDbContext context)
    {
        foreach (var application in macApplicationsToDelete.ToList())
            DB.Instance.ExecuteNonQuery(PrineMex.BL.Aix.SoftwareManager.Connection(context), "DELETE FROM tblMacApplications WHERE AssetID = @AssetID AND SoftwareUniID <=> @SoftwareUniID AND Path <=> @Path",
                P("@AssetID", application.AssetId), P("@SoftwareUniID", application.SoftwareUniId), P("@Path", application.Path));
    }

    public void BulkInsertAndSave(List<MacApplication> macApplicationsToInsert, Miletra.EF.Toolkit.IDbContext context)
    {
        foreach (var application in macApplicationsToInsert)
            DB.Instance.ExecuteNonQuery(PrineMex.BL.Aix.SoftwareManager.Connection(context),
                "INSERT INTO tblMacApplications (AssetID, Name, SoftwareUniID, Version, Description, Path, InstallDate, RuntimeEnvironment, Has64BitIntelCode, CatalogSoftwareId, LastChanged) " +
                "VALUES (@AssetID, @Name, @SoftwareUniID, @Version, @Description, @Path, @InstallDate, @RuntimeEnvironment, @Has64BitIntelCode, @CatalogSoftwareId, @LastChanged)", Values(application));
    }

    public void BulkUpdateAndSave(List<MacApplication> macApplicationsToUpdate, Miletra.EF.Toolkit.IDbContext context)
    {
        foreach (var application in macApplicationsToUpdate)
            DB.Instance.ExecuteNonQuery(PrineMex.BL.Aix.SoftwareManager.Connection(context),
                "UPDATE tblMacApplications SET Name = @Name, SoftwareUniID = @SoftwareUniID, Version = @Version, Description = @Description, Path = @Path, InstallDate = @InstallDate, " +
                "RuntimeEnvironment = @RuntimeEnvironment, Has64BitIntelCode = @Has64BitIntelCode, CatalogSoftwareId = @CatalogSoftwareId, LastChanged = @LastChanged WHERE AssetID = @AssetID AND SoftwareUniID <=> @SoftwareUniID AND Path <=> @Path", Values(application));
    }

    private static IDbDataParameter[] Values(MacApplication application) =>
    [
        P("@AssetID", application.AssetId), P("@Name", application.SoftwareUni?.SoftwareName ?? string.Empty), P("@SoftwareUniID", application.SoftwareUniId),
        P("@Version", application.Version), P("@Description", application.Description), P("@Path", application.Path), P("@InstallDate", application.InstallDate),
        P("@RuntimeEnvironment", application.RuntimeEnvironment), P("@Has64BitIntelCode", application.Has64BitIntelCode),
        P("@CatalogSoftwareId", application.CatalogSoftwareId), P("@LastChanged", application.LastChanged)
    ];
}
