using LS;
using Enums = LS.Enums;
using LS.Controllers.Aws;
using System;
using System.Linq;
using System.Collections.Generic;
using LS.Models;
using LS.Models.AWS;

/// <summary>
/// A page that loads the Aws Security Groups without showing the 1000 row limitation, to be used in long summary view
/// </summary>
public partial class Asset_Aws_SecurityGroups : NoViewStatePage
{

    /// <summary>
    /// The list with asset instance security groups
    /// </summary>
    public List<AwsInstanceSecurityGroup> InstanceSecurityGroups;

    /// <summary>
    /// Current licensing status
    /// </summary>
    public License Licence;

    /// <summary>
    /// Whether any security group of the instance has permissions
    /// </summary>
    public bool hasAwsSecurityGroupPermissions;

    /// <summary>
    /// Loads the security groups of the instance
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(Enums.Permission.AssetsRead);
        AwsController awsController = new AwsController(new LS.DAL.Aws.AwsRepository());
        // int.Parse throws on a missing or non-numeric assetId, unlike Convert.ToInt32 used on
        // other pages.
        int assetId = int.Parse(Request["assetId"]);

        /// Get the instance from the asset:
        var awsInstance = awsController.GetAwsInstanceByAwsAssetId(assetId);
        // The instance comes back from a lookup by asset, and its id is read without a null check.
        int instanceId = awsInstance.AwsInstanceId;

        /// Now get related securitygroups from this instance:
        InstanceSecurityGroups = awsController.GetAwsInstanceSecurityGroupsByAwsInstanceId(instanceId);


        Licence = (License)LS.Controllers.CacheController.GetFromCache(Enums.CacheItem.LsLicence);
        /// detect if there is any permission that needs to be renderd on the page to put on new page:
        hasAwsSecurityGroupPermissions = InstanceSecurityGroups.Select(x => x.AwsSecurityGroups.Select(y => y.AwsSecurityGroupPermissions.Count).Sum()).Sum() > 0;

    }
}
