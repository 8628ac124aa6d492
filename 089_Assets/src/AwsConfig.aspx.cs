/*
 * Sets up the frame for one AWS configuration section of an asset, choosing which summary page to
 * embed, the icon to show and whether the extended view is offered. The section comes from the
 * "subdet" query value, whose first three characters are dropped to get the section name. Network,
 * security groups and subnets have their own pages, and every other section goes to the generic
 * table view. When "long" is "1", only the row-view path is set, and the licence, icon and name
 * stay unset.
 */
using System;
using System.Linq;
using System.Web;
using LS;
using LS.Controllers;
using LS.Controllers.Aws;
using LS.DAL.Aws;
using LS.Enums;
using LS.Models.AWS;

public partial class Asset_Aws_AwsConfig : NoViewStatePage
{
    public LS.License Licence;
    public string sectionPath;
    public string sectionName;
    public string imagePath;
    public bool showAll;
    private AwsController awsController;
    
    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(Permission.AssetBasics);

        // Licence is loaded only in this branch, so it is null when "long" is "1".
        if (Request["long"] != "1")
        {
            // Load the licence so we know what we have
            Licence = (LS.License) CacheController.GetFromCache(CacheItem.License);

            // Throws if "subdet" is missing or shorter than three characters; for example
            // "awsTags" becomes "Tags".
            sectionName = Request["subdet"].Substring(3);
            if (Strings.LCase(sectionName) == "network" || Strings.LCase(sectionName) == "securitygroups" || Strings.LCase(sectionName) == "subnets")
            {
                sectionPath = General.PathPrefix() + "Asset/Aws/SummarySections/" + sectionName + ".aspx?assetid=" + HttpUtility.UrlEncode(Request["assetid"]);
            }
            else
            {
                // The full "subdet" is forwarded because the table view strips its own prefix.
                sectionPath = General.PathPrefix() + "Asset/Aws/SummarySections/ConfigDataTableView.aspx?assetid=" + HttpUtility.UrlEncode(Request["assetid"]) + "&subdet=" + HttpUtility.UrlEncode(Request["subdet"]);
            }
           
            // Throws a FormatException when "assetId" is not numeric, before any section is
            // handled.
            var awsAssetId = Int32.Parse(Request["assetId"]);
            // A section not listed here leaves imagePath null and showAll false.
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
                {
                    imagePath = General.GetImagePath("awsSecurities.png");
                    awsController = new AwsController(new AwsRepository());
                    var awsInstanceId = awsController.GetAwsInstanceByAwsAssetId(awsAssetId).AwsInstanceId;
                    var instanceSecurityGroups = awsController.GetAwsInstanceSecurityGroupsByAwsInstanceId(awsInstanceId);
                
                    // Adds up permission counts over every group of every instance security group.
                    // For example, groups with 0 and 3 permissions give 3, so showAll is true if
                    // the licence grants feature access.
                    showAll = Licence.HasAccessToFeatures() && instanceSecurityGroups.Select(x => x.AwsSecurityGroups.Select(y => y.AwsSecurityGroupPermissions.Count()).Sum()).Sum() > 0;
                    break;
                }
                case "instances":
                    imagePath = General.GetImagePath("aws_instances16.png");
                    break;
                case "vpcsecuritygroups":
                    imagePath = General.GetImagePath("awssecurities.png");
                    // "VpcSecurityGroups" loses three more characters here and becomes
                    // "SecurityGroups".
                    sectionName = sectionName.Substring(3);
                    break;
                case "subnets":
                {
                    imagePath = General.GetImagePath("awssubnets.gif");
                    awsController = new AwsController(new AwsRepository());
                    var awsContainer = awsController.GetAwsContainerByAssetId(awsAssetId, true, true, true, true, true, true, true, true, true, true, true);
                    var subnets = awsContainer.AwsSubnets; // Load subentities
                    // showAll is true only with feature access and at least one IPv6 CIDR block
                    // across all of the container's subnets.
                    showAll = Licence.HasAccessToFeatures() && awsContainer.AwsSubnets.Select(x => x.AwsSubnetIpv6CidrBlocks.Count()).Sum() > 0;
                    break;
                }
            }

            // The name is reshaped by the Strings helpers before it is displayed.
            sectionName = Strings.CamelCaseSplit(Strings.CamelCase(sectionName));
        }
        else
        { 
            sectionPath = General.PathPrefix() + "Asset/Aws/SummarySections/ConfigDataTableRowView.aspx?assetid=" + HttpUtility.UrlEncode(Request["assetid"]) + "&subdet=" + HttpUtility.UrlEncode(Request["subdet"]);
        }
    }
}
