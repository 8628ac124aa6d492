/*
 * Code-behind for the deployments page. Page_Load reads the "assetid" query value and loads that
 * asset's deployment statuses. Where an error message carries a bracketed numeric key, the message
 * is rewritten. The result is stored in the public Deployments table, which the page's render
 * method loops over. InitializeCulture sets the thread culture to nl-nl for formatting.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Data;
using LS;
using LS.Helpers;
using System.Text.RegularExpressions;

/// <summary>
/// Page for displaying the deplyments table for a specific asset
/// </summary>
public partial class AssetDeployments_CodeBehind : System.Web.UI.Page
{
    /// <summary>
    /// Read by the render loop; Page_Load always assigns it, with an empty list when assetid is
    /// missing or invalid.
    /// </summary>
    public DataTable Deployments;

    protected override void InitializeCulture()
    {
        // Sets CurrentCulture, not CurrentUICulture, before the base call, so dates and numbers on
        // this thread format with Dutch conventions.
        System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.GetCultureInfo("nl-nl");
        base.InitializeCulture();
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        // If TryParse fails, assetId becomes 0 and the list stays empty. The table then renders
        // only its header row, which the page's script hides.
        int assetId = -1;
        List<DeploymentPackageStatus> AssetDeploymentsList = new List<DeploymentPackageStatus>();
        
        if (int.TryParse(Request.QueryString["assetid"], out assetId) == true)
        {
            var DeploymentsList = LS.Controllers.DeploymentController.GetDeploymentPackagesByAssetId(assetId.ToString());
            foreach (DeploymentPackageStatus packageStatus in DeploymentsList)
            {
                var newDepStatus = new DeploymentPackageStatus();
                newDepStatus = packageStatus;
                // The pattern matches digits in square brackets, including "[]". Example: "Copy
                // failed [4711]" yields "[4711]". The first match, brackets included, is the
                // detail key sent to getPackageError.
                if (Regex.Matches(packageStatus.ErrorMessage, @"\[\d*?\]").Count > 0)
                {
                    // Rows[0] requires the lookup to return at least one row; an empty result
                    // throws.
                    var packageError = LS.DB.ExecuteObject("getPackageError", true, LS.DB.NewDBParameter("@detailKey", Regex.Matches(packageStatus.ErrorMessage, @"\[\d*?\]")[0].Value)).Rows[0];
                    // if in release asset log
                    if (packageError["DetailCode"].ToString() == "PRJ00159")
                    {
                        var releaseInfo = LS.Controllers.ReleaseController.GetReleaseInfoByPackageId(packageStatus.PackageId);
                        // In the release message template, the release id and name are filled in.
                        // "The package is" becomes "The package was" for successful deployments,
                        // and "|" characters are removed. The text then replaces the DetailKey
                        // value inside the message.
                        newDepStatus.ErrorMessage = newDepStatus.ErrorMessage.Replace(packageError["DetailKey"].ToString(),
                            LS.Strings.Translate("ReleaseMessage", packageError["DetailCode"].ToString())
                                .Replace("{releaseIDValue}", releaseInfo.ReleaseId.ToString())
                                .Replace("{releaseNameValue}", releaseInfo.Name)
                                .Replace("The package is", (packageStatus.Success ? "The package was" : "The package is"))
                                .Replace("|", ""));
                        // add return code to moalsgui and agent
                        if (packageStatus.ErrorCode == -1 && packageStatus.Executor.Equals("moalgui", StringComparison.CurrentCultureIgnoreCase) || packageStatus.Executor.Equals("agent", StringComparison.CurrentCultureIgnoreCase))
                        {
                            // For these executors, the Return column shows the release id instead
                            // of the stored error code.
                            newDepStatus.ErrorCode = releaseInfo.ReleaseId;
                        }
                    }
                    else // remove [][ ][] because it's basic info error, will be replaced later
                        newDepStatus.ErrorMessage = newDepStatus.ErrorMessage.Replace(Regex.Matches(packageStatus.ErrorMessage, @"\[\d*?\]")[0].Value, "");

                }
                
                AssetDeploymentsList.Add(newDepStatus);
                
            }
        }

        // The render loop reads the Success, Added, PackageID, PackageName, Executor,
        // Errormessage, LastStep, Errorcode, ServerName and Version columns by name, so the
        // produced table must contain them.
        Deployments = LS.General.ToDataTable(AssetDeploymentsList);
        DataColumn dc = new DataColumn("ErrorMessage", typeof(System.String));
        Deployments.Columns.Add(dc);
    }
}
