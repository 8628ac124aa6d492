using LS;
using LS.Controllers;
using LS.Controllers.Aws;
using LS.DAL;
using LS.Models.AWS;
using System;
using System.Linq;

/// <summary>
/// The page showing a detail section of an AWS Cloud Asset
/// </summary>
public partial class Asset_Aws_AwsConfig : NoViewStatePage
{
    private AwsController awsController;

    /// <summary>
    /// Current licensing status
    /// </summary>
    public License Licence;

    /// <summary>
    /// The path to the asset section that will be displayed
    /// </summary>
    public string sectionPath;

    /// <summary>
    /// The name of the console section that will be displayed
    /// </summary>
    public string sectionName;
    
    /// <summary>
    /// The path to the image of the icon that will be displayed
    /// </summary>
    public string imagePath;

    /// <summary>
    /// In long_view, does the asset target have permissionitems?
    /// </summary>
    public bool showAll;

    /// <summary>
    /// (Re)Directs to the correct page, depending on the GET variables
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(Enums.Permission.AssetsRead);
        // Any value of long other than "1", including a missing one, takes the console path. Only
        // "1" renders the row form view.
        if (Request["long"] != "1")
        {
            Licence = (License)CacheController.GetFromCache(Enums.CacheItem.LsLicence);
            // Substring(3) drops the leading "aws" and throws if subdet is missing or shorter than
            // three characters.
            sectionName = Request["subdet"].Substring(3);
            // Only these three sections have dedicated pages. Every other section goes through the
            // generic table view, which gets the full subdet value.
            if (Strings.LCase(sectionName) == "network" || Strings.LCase(sectionName) == "securitygroups"  || Strings.LCase(sectionName) == "subnets")
            {
                sectionPath = General.PathPrefix() + "Asset/Aws/SummarySections/" + sectionName + ".aspx?assetid=" + Request["assetid"];

            }
            else
            {
                sectionPath = General.PathPrefix() + "Asset/Aws/SummarySections/ConfigDataTableView.aspx?assetid=" + Request["assetid"] + "&subdet=" + Request["subdet"];

            }
            // int.Parse throws on a missing or malformed assetId, even for sections that never use
            // it.
            var assetId = int.Parse(Request["assetId"]);
            switch (Strings.LCase(sectionName))
            {
                case "tags":
                    imagePath = General.GetImagePath("aws_tags16.png");
                    break;
                case "network":
                    imagePath = General.GetImagePath("network.png");
                    break;
                case "interfaces":
                    imagePath = General.GetImagePath("awsinterfaces.gif");
                    break;
                case "volumes":
                    imagePath = General.GetImagePath("awsvolumes.png");
                    break;
                case "securitygroups":
                    imagePath = General.GetImagePath("awsSecurities.png");
                    awsController = new AwsController(new LS.DAL.Aws.AwsRepository());

                    /// Get the instance from the asset:
                    var awsInstance = awsController.GetAwsInstanceByAwsAssetId(assetId);
                    int instanceId = awsInstance.AwsInstanceId;
                    /// Now get related securitygroups from this instance:
                    var instanceSecurityGroups = awsController.GetAwsInstanceSecurityGroupsByAwsInstanceId(instanceId);
                    // "Show all" needs both feature access and at least one security group
                    // permission in total across all groups.
                    showAll = Licence.HasAccessToFeatures() && instanceSecurityGroups.Select(x => x.AwsSecurityGroups.Select(y => y.AwsSecurityGroupPermissions.Count).Sum()).Sum() > 0;
                    break;
                case "instances":
                    imagePath = General.GetImagePath("aws_instances16.png");
                    break;
                case "vpcsecuritygroups":
                    imagePath = General.GetImagePath("awssecurities.png");
                    // This strips "vpc" as well, so "vpcsecuritygroups" becomes "securitygroups"
                    // and is split below into the display name.
                    sectionName = sectionName.Substring(3);
                    break;
                case "subnets":
                    imagePath = General.GetImagePath("awssubnets.gif");
                    awsController = new AwsController(new LS.DAL.Aws.AwsRepository());
                    var subnets = awsController.GetAwsContainerByAssetId(assetId, true, true, true, true, true, true, true, true, true, true, true).AwsSubnets;
                    // The condition is true only with feature access and at least one Ipv6 CIDR
                    // block summed over all subnets.
                    showAll = Licence.HasAccessToFeatures() && subnets.Select(x => x.AwsSubnetIpv6CidrBlocks.Count).Sum() > 0;
                    break;
            }

            // CamelCase followed by CamelCaseSplit turns the lowercase section key into separate
            // words for the heading.
            sectionName = Strings.CamelCaseSplit(Strings.CamelCase(sectionName));
        }
        else
        {
            // In long view, no license, icon or name is set here. The row view page loads its own
            // data.
            sectionPath = General.PathPrefix() + "Asset/Aws/SummarySections/ConfigDataTableRowView.aspx?assetid=" + Request["assetid"] + "&subdet=" + Request["subdet"];
        }
    }
}
