/*
 * Loads the AWS container behind an asset, with its sub-entities such as subnets, together with
 * the cached licence for the subnets summary page.
 */
using System;
using LS;
using LS.Controllers;
using LS.Controllers.Aws;
using LS.DAL.Aws;
using LS.Enums;
using LS.Models.AWS;

public partial class Asset_Aws_Subnets : NoViewStatePage
{
    public AwsContainer AwsContainer;
    public License License;
    public bool hasAwsSubnetIpv6CidrBlocks;

    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(Permission.AssetBasics);

        var awsAssetId = int.Parse(Request["assetId"]);
        var awsController = new AwsController(new AwsRepository());

        // Throws a FormatException earlier, at int.Parse, if "assetId" is not numeric.
        AwsContainer = awsController.GetAwsContainerByAssetId(awsAssetId, true, true, true, true, true, true, true, true, true, true, true);
        License = (License)CacheController.GetFromCache(CacheItem.License);
    }
}
