/*
 * Loads the AWS data for one asset before the page renders. After the permission check it parses
 * AssetID and type from the request, fetches the instance and, when one exists, attaches its
 * container by container id. When type equals the AWS container asset type, it also fetches a
 * container directly by asset id.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using LS;
using LS.Models.AWS;
using LS.Controllers.Aws;
using LS.DAL.Aws;

/// <summary>
/// Summary description for Asset_Summary_Aws
/// </summary>
public partial class Asset_Summary_Aws : LS.NoViewStatePage
{
    public AwsInstance DsAwsInstance;
    public AwsContainer DsAwsContainer;

    /// <summary>
    /// One static controller, built once with a new AwsRepository, is shared by every request to
    /// this page.
    /// </summary>
    private static readonly AwsController AwsController = new AwsController(new AwsRepository());
    protected void Page_Load(object sender, EventArgs e)
    {

        // if the user is not allowed to see this page, redirect to homepage
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.AssetSummary);

        // int.Parse throws when AssetID or type is missing or not numeric, so both values must be
        // present in the request.
        int assetId = int.Parse(Request["AssetID"]);
        int type = int.Parse(Request["type"]);
        DsAwsInstance = AwsController.GetAwsInstanceAndExtrasByAwsAssetId(assetId, true, true, true, true, true, true, true, true, true);
        if (DsAwsInstance != null)
        {
            DsAwsInstance.AwsContainer = AwsController.GetAwsContainerByAwsContainerId(DsAwsInstance.AwsContainerId, true, true, true, true, true, true, true, true, true, true, true);
        }
        if (type == (int)LS.Enums.AssetType.AWSContainer)
        {
            DsAwsContainer = AwsController.GetAwsContainerByAssetId(assetId, true, true, true, true, true, true, true, true, true, true, true);
        }
    }
}
