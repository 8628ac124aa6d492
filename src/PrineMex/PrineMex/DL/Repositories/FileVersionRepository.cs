using System.Data;
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities.Wmi;

namespace PrineMex.DL.Repositories;

/// <summary>The versions of the files the custom scanning lists (tsysFiles), per asset (tblFileVersions).</summary>
public partial class FileVersionRepository : Miletra.EF.Toolkit.IRepository, IFileVersionRepository
{
    private static IDbDataParameter P(string name, object value) => DB.Instance.NewDBParameter(name, value ?? DBNull.Value);

    public ICollection<FileVersion> FindByAsNoTracking(System.Linq.Expressions.Expression<Func<FileVersion, bool>> predicate, Miletra.EF.Toolkit.IDbContext dbContext)
    {
        using var rows = DB.Instance.ExecuteDataset(PrineMex.BL.Aix.SoftwareManager.Connection(dbContext), "SELECT * FROM tblFileVersions");
        return rows.Rows.Cast<DataRow>().Select(row => new FileVersion
        {
            Id = Convert.ToInt32(row["FileVersionID"]), AssetId = Convert.ToInt32(row["AssetID"]), FilePathfull = row["FilePathfull"] as string,
            Found = Convert.ToBoolean(row["Found"]), FileVersionString = row["FileVersion"] as string, CompanyName = row["CompanyName"] as string,
            Filesize = row["Filesize"] as decimal?, CreationDate = row["CreationDate"] as DateTime?, LastAccessed = row["LastAccessed"] as DateTime?,
            LastModified = row["LastModified"] as DateTime?, LastChanged = row["LastChanged"] as DateTime? ?? DateTime.MinValue
        }).Where(predicate.Compile()).ToList();
    }

    public void AddAndSave(FileVersion entry, Miletra.EF.Toolkit.IDbContext dbContext) =>
        DB.Instance.ExecuteNonQuery(PrineMex.BL.Aix.SoftwareManager.Connection(dbContext),
            "INSERT INTO tblFileVersions (AssetID, FilePathfull, Found, FileVersion, CompanyName, Filesize, CreationDate, LastAccessed, LastModified, LastChanged) " +
            "VALUES (@AssetID, @FilePathfull, @Found, @FileVersion, @CompanyName, @Filesize, @CreationDate, @LastAccessed, @LastModified, @LastChanged)", Values(entry));

    public void UpdateAndSave(FileVersion entry, Miletra.EF.Toolkit.IDbContext dbContext) =>
        DB.Instance.ExecuteNonQuery(PrineMex.BL.Aix.SoftwareManager.Connection(dbContext),
            "UPDATE tblFileVersions SET Found = @Found, FileVersion = @FileVersion, CompanyName = @CompanyName, Filesize = @Filesize, CreationDate = @CreationDate, " +
            "LastAccessed = @LastAccessed, LastModified = @LastModified, LastChanged = @LastChanged WHERE FileVersionID = @Id", [.. Values(entry), P("@Id", entry.Id)]);

    public void RemoveAndSave(FileVersion version, Miletra.EF.Toolkit.IDbContext dbContext) =>
        DB.Instance.ExecuteNonQuery(PrineMex.BL.Aix.SoftwareManager.Connection(dbContext), "DELETE FROM tblFileVersions WHERE FileVersionID = @Id", P("@Id", version.Id));

    private static IDbDataParameter[] Values(FileVersion entry) =>
    [
        P("@AssetID", entry.AssetId), P("@FilePathfull", entry.FilePathfull), P("@Found", entry.Found), P("@FileVersion", entry.FileVersionString),
        P("@CompanyName", entry.CompanyName), P("@Filesize", entry.Filesize), P("@CreationDate", entry.CreationDate), P("@LastAccessed", entry.LastAccessed),
        P("@LastModified", entry.LastModified), P("@LastChanged", entry.LastChanged)
    ];
}
