/*
 * Runs a View permission check, reads the cached license, and passes the assetID request value to
 * CheckForAzureMainPageData, keeping the returned DataRow in DataCount.
 */
using LS.Controllers.Azure;
using LS.DAL;
using System;
using System.Web;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class Asset_SummarySections_AzureVirtualMachine : LS.NoViewStatePage
{
    public LS.License License;
    public System.Data.DataRow DataCount;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.View);

        License = (LS.License)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.license);
        AzureController azureController = new AzureController(new AzureRepository());
        // int.Parse throws on a missing or non-numeric assetID, which ends the load before the
        // lookup.
        var assetID = int.Parse(Request["assetID"]);

        var result = azureController.CheckForAzureMainPageData(assetID);
        DataCount = result;
    }
}
