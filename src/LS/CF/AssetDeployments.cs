using System.Data;
using System.Web;

namespace LS.CF
{
    /// <summary>The asset's deployments tab (AssetDeployments.aspx?assetid=): the log rows the scanning service wrote for each deployment of a
    /// package to the asset (tsysPackageLogs, DeploymentConfig.WriteDeploymentLog), newest first, with the package's name and the last step
    /// the deployer reached; Success as the text the page parses.</summary>
    public static class AssetDeployments
    {
        public static void Load(ref DataTable deployments)
        {
            int.TryParse(HttpContext.Current.Request.QueryString["assetid"], out var assetId);
            deployments = DB.ExecuteDataset(
                "SELECT IF(tsysPackageLogs.Success, 'True', 'False') AS Success, tsysPackageLogs.Added, tsysPackageLogs.PackageID, tsysPackages.PackageName," +
                " tsysPackageLogs.Executor, tsysPackageLogs.Errormessage, tsysPackageLogs.LastStepID AS LastStep, tsysPackageLogs.Errorcode," +
                " tsysPackageLogs.Servername AS ServerName, tsysPackageLogs.Version FROM tsysPackageLogs" +
                " LEFT JOIN tsysPackages ON tsysPackages.PackageID = tsysPackageLogs.PackageID WHERE tsysPackageLogs.AssetID = @assetId" +
                " ORDER BY tsysPackageLogs.Added DESC, tsysPackageLogs.PackageLogID DESC", DB.NewDBParameter("@assetId", assetId));
        }
    }
}
