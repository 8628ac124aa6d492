/*
 * Loads the security groups of the AWS instance behind an asset, along with the cached licence,
 * for the security groups summary page. The instance is looked up from the "assetId" query value
 * first, and its id then selects the groups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LS;
using LS.Controllers;
using LS.Controllers.Aws;
using LS.DAL.Aws;
using LS.Enums;
using LS.Models.AWS;

public partial class Asset_Aws_SecurityGroups : NoViewStatePage
{
    public List<AwsInstanceSecurityGroup> InstanceSecurityGroups;
    public License Licence;
    public bool hasAwsSecurityGroupPermissions;

    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(Permission.AssetBasics);

        var awsController = new AwsController(new AwsRepository());

        var awsAssetId = Int32.Parse(Request["assetId"]);
        var awsInstanceId = awsController.GetAwsInstanceByAwsAssetId(awsAssetId).AwsInstanceId;
        InstanceSecurityGroups = awsController.GetAwsInstanceSecurityGroupsByAwsInstanceId(awsInstanceId);
        Licence = (License)CacheController.GetFromCache(CacheItem.License);

        // True when the nested permission counts add up to more than zero, meaning at least one
        // group has a permission.
        hasAwsSecurityGroupPermissions =
            InstanceSecurityGroups
                .Select(x => x.AwsSecurityGroups.Select(y => y.AwsSecurityGroupPermissions.Count).Sum()).Sum() > 0;
    }
}
