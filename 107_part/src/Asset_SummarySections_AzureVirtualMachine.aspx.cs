/*
 * Checks the user's role, reads the cached License and fetches a single DataRow from
 * CheckForAzureMainPageData for the asset named by the assetID request value.
 */
using System;
using System.Data;
using System.Web;
using LS;
using LS.Controllers;
using LS.Controllers.Azure;
using LS.DAL;
using LS.Enums;
using LS.Models;
using LS.Models.Azure;

public partial class Asset_SummarySections_AzureVirtualMachine : LS.NoViewStatePage
{
    public License License;
    public DataRow DataCount;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.Minimum);

        License = (License)CacheController.GetFromCache(CacheItem.License);
        var controller = new AzureController(new AzureRepository());
        var assetid = int.Parse(Request["assetID"]);
        // Takes the parsed asset id directly, with no virtual machine lookup first.
        DataCount = controller.CheckForAzureMainPageData(assetid);
    }
}
