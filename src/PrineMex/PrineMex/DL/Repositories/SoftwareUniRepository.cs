using System.Data;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain.Mac;
using PrineMex.Domain.Softwares;

namespace PrineMex.DL.Repositories;

/// <summary>The software names (tblSoftwareUni) of one kind of OS (OSType), which the Mac applications point at.</summary>
public partial class SoftwareUniRepository : Miletra.EF.Toolkit.IRepository, PrineMex.IDL.Softwares.ISoftwareUniRepository
{
    private static IDbDataParameter P(string name, object value) => DB.Instance.NewDBParameter(name, value ?? DBNull.Value);

    public List<SoftwareUni> GetSoftwareUnisByOsType(OsType osType, Miletra.EF.Toolkit.IDbContext context)
    {
        using var rows = DB.Instance.ExecuteDataset(PrineMex.BL.Aix.SoftwareManager.Connection(context),
            "SELECT SoftID, softwareName, SoftwarePublisher, Approved, OSType, Added, ApplicationId FROM tblSoftwareUni WHERE OSType = @OSType", P("@OSType", (int)osType));
        return rows.Rows.Cast<DataRow>().Select(row => new SoftwareUni
        {
            Id = Convert.ToInt32(row["SoftID"]), SoftwareName = row["softwareName"] as string, SoftwarePublisher = row["SoftwarePublisher"] as string,
            Approved = Convert.ToInt32(row["Approved"]), OSType = Convert.ToInt32(row["OSType"]), Added = row["Added"] as DateTime? ?? default, ApplicationId = row["ApplicationId"] as string
        }).ToList();
    }

    /// <summary>Inserts the new software names; each gets the id the table gave it.</summary>
    public void BulkInsertAndSave(List<SoftwareUni> softwareListInInventory, Miletra.EF.Toolkit.IDbContext context)
    {
        var connection = PrineMex.BL.Aix.SoftwareManager.Connection(context);
        foreach (var software in softwareListInInventory)
        {
            software.Id = Convert.ToInt32(DB.Instance.ExecuteScalar(connection,
                "INSERT INTO tblSoftwareUni (softwareName, SoftwarePublisher, Approved, OSType, Added, ApplicationId) VALUES (@Name, @Publisher, @Approved, @OSType, @Added, @ApplicationId); SELECT LAST_INSERT_ID()",
                P("@Name", software.SoftwareName), P("@Publisher", software.SoftwarePublisher), P("@Approved", software.Approved), P("@OSType", software.OSType),
                P("@Added", software.Added == default ? null : software.Added), P("@ApplicationId", software.ApplicationId)));
        }
    }
}
