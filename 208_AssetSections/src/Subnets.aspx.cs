using LS;
using Enums = LS.Enums;
using LS.Controllers.Aws;
using System;
using LS.DAL.Aws;

/// <summary>
/// A page that loads the Aws Subnets + Ipv6CidrBlocks without showing the 1000 row limitation, to be used in long summary view
/// </summary>
public partial class Asset_Aws_Subnets : NoViewStatePage
{
    /// <summary>
    /// The container for AwsSubnets, used to fetch them + ipv6blocks
    /// </summary>
    public LS.Models.AWS.AwsContainer AwsContainer;

    /// <summary>
    /// Current licensing status
    /// </summary>
    public License License;

    /// <summary>
    /// Whether any subnet has Ipv6 CIDR blocks
    /// </summary>
    public bool hasAwsSubnetIpv6CidrBlocks;

    /// <summary>
    /// Loads the container with its subnets
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(Enums.Permission.AssetsRead);
        // int.Parse throws on a missing or malformed assetId.
        var assetId = int.Parse(Request["assetId"]);
        var awsController = new AwsController(new AwsRepository());
        // Every include flag is set, so the container comes back with subnets and their Ipv6 CIDR
        // blocks for the page to render.
        AwsContainer = awsController.GetAwsContainerByAssetId(assetId, true, true, true, true, true, true, true, true, true, true, true);


        // The field is named License here, while sibling pages call it Licence.
        License = (License)LS.Controllers.CacheController.GetFromCache(Enums.CacheItem.LsLicence);

    }

}
