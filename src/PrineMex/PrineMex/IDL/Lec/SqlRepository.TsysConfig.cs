using System.Data;
using PrineMex.Utilities.Data;

namespace PrineMex.IDL.Lec;

/// <summary>
/// The installation's paths in tsysconfig that the start fills when empty: the folder the asset pages' actions run from
/// (ActionPath, {actionpath}) and the deployment's default package share, both on the installation's share of this server.
/// </summary>
public partial class SqlRepository
{
    private static string InstallationShare(string thisServer) => $@"\\{thisServer}\Miletra$";

    public void UpdateActionPath(IDB db, IDbConnection connection, string thisServer) =>
        db.ExecuteNonQuery(connection, "UPDATE tsysconfig SET ActionPath = @ActionPath", db.NewDBParameter("@ActionPath", InstallationShare(thisServer) + @"\Actions\"));

    public void UpdateDefaultPackageShare(IDB db, IDbConnection connection, string thisServer) =>
        db.ExecuteNonQuery(connection, "UPDATE tsysconfig SET DefaultPackageShare = @DefaultPackageShare",
            db.NewDBParameter("@DefaultPackageShare", InstallationShare(thisServer) + @"\PackageShare"));

    /// <summary>A new installation's configuration: this server's paths and the schema version the upgrade brought it to.</summary>
    public void UpdateTsysConfig(IDB db, IDbConnection connection, string thisServer, int schemaVersion)
    {
        UpdateActionPath(db, connection, thisServer);
        UpdateDefaultPackageShare(db, connection, thisServer);
        db.ExecuteNonQuery(connection, "UPDATE tsysconfig SET SchemaVersion = @SchemaVersion", db.NewDBParameter("@SchemaVersion", schemaVersion));
    }

    /// <summary>As <see cref="UpdateTsysConfig"/>, with the licence the smart install left beside the service (checked where it is read).</summary>
    public void UpdateServiceOnlyTsysConfig(IDB db, IDbConnection connection, string thisServer, int schemaVersion, string license)
    {
        UpdateTsysConfig(db, connection, thisServer, schemaVersion);
        db.ExecuteNonQuery(connection, "UPDATE tsysconfig SET LicenseKey = @LicenseKey", db.NewDBParameter("@LicenseKey", license));
    }
}
