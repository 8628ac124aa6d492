using LS;
using Enums = LS.Enums;
using LS.Controllers.Aws;
using System;
using System.Collections.Generic;
using System.Data;

public partial class Asset_Aws_ConfigDataTableView : NoViewStatePage
{
    private readonly AwsController awsController = new AwsController(new LS.DAL.Aws.AwsRepository());

    /// <summary>
    /// The DataTable containing the data that will be displayed.
    /// </summary>
    public DataTable dataTable;

    /// <summary>
    /// The path to the image of the icon that will be displayed
    /// </summary>
    public string imagePath;

    /// <summary>
    /// The title that will be displayed
    /// </summary>
    public string title;

    /// <summary>
    /// These lists are filled per section and tell the markup which columns are shown as memory
    /// sizes, hover text or links.
    /// </summary>
    public List<string> memoryColumns = new List<string>();
    public List<string> hoverColumns = new List<string>();
    public List<string> urlColumns = new List<string>();
    /// <summary>
    /// This holds one entry per data row, in row order, that the markup pairs with the link column
    /// of the same row.
    /// </summary>
    public List<string> urlDetails = new List<string>();

    /// <summary>
    /// Current licensing status
    /// </summary>
    public License Licence;

    /// <summary>
    /// Gathers required data to present the correct tab on the console section
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(Enums.Permission.AssetsRead);
        Licence = (License)LS.Controllers.CacheController.GetFromCache(Enums.CacheItem.LsLicence);
        // Title is the raw subdet value. A null value throws at LCase or Substring.
        title = Request["subdet"];
        dataTable = new DataTable();
        // An unmatched subdet leaves an empty table and no icon, but still trims the title.
        switch (Strings.LCase(title))
        {
            case "awstags":
                FillObjectWithTags();
                break;
            case "awsvolumes":
                FillObjectWithVolumes();
                break;
            case "awsinterfaces":
                FillObjectWithInterfaces();
                break;
            case "awsinstances":
                FillObjectWithInstances();
                break;
            case "awsvpcsecuritygroups":
                FillObjectWithVPCSecurityGroups();
                break;
        }
        /// Remove AWS for display:
        title = title.Substring(3);
    }
    /// <summary>
    /// Gathers required data to present tags used by long-view
    /// </summary>
    private void FillObjectWithTags()
    {
        dataTable = awsController.GetAwsTagsByAwsInstanceId(GetAwsInstanceId());
        imagePath = General.GetImagePath("aws_tags16.png");
        hoverColumns.Add("value");
    }

    /// <summary>
    /// Gathers required data to present volumes used by long-view
    /// </summary>
    private void FillObjectWithVolumes()
    {
        dataTable = awsController.GetAwsVolumesByAwsInstanceId(GetAwsInstanceId());
        imagePath = General.GetImagePath("diskpartition.png");
        memoryColumns.Add("size");
    }

    /// <summary>
    /// Gathers required data to present interfaces used by long-view
    /// </summary>
    private void FillObjectWithInterfaces()
    {
        dataTable = awsController.GetAwsNetworkInterfacesByAwsInstanceId(GetAwsInstanceId());
        imagePath = General.GetImagePath("network.png");
        hoverColumns.Add("privatedns");
    }
    /// <summary>
    /// Gathers required data to present instances used by long-view
    /// </summary>
    private void FillObjectWithInstances()
    {
        var assetId = int.Parse(Request["assetId"]);
        var container = awsController.GetAwsContainerByAssetId(assetId, true, true, true, true, true, true, true, true, true, true, true);
        dataTable = awsController.GetAwsInstancesByAwsContainerId(container.AwsContainerId);
        // This assumes the AMIGroupID column exists. If it is absent, the indexer returns null and
        // setting Caption throws.
        dataTable.Columns["AMIGroupID"].Caption = "AMI Group ID";
        imagePath = General.GetImagePath("aws_instance16.png");
        // This must run after the table is loaded, because it reads AssetId from each row before
        // removing that column.
        PrepareUrls("name", "AssetId");
    }

    /// <summary>
    /// Gathers required data to present the Security Groups
    /// </summary>
    private void FillObjectWithVPCSecurityGroups()
    {
        var assetId = int.Parse(Request["assetId"]);
        // All include flags are set here, although only the container id is used.
        var container = awsController.GetAwsContainerByAssetId(assetId, true, true, true, true, true, true, true, true, true, true, true);
        dataTable = awsController.GetAwsSecurityGroupByAwsContainerId(container.AwsContainerId);
        imagePath = General.GetImagePath("Security.png");
        hoverColumns.Add("name");
    }

    /// <summary>
    /// Gets the correct instance by using getting the asset ID it links to.
    /// </summary>
    /// <returns>The id of the AwsInstance.</returns>
    private int GetAwsInstanceId()
    {
        // This parses assetId and does a fresh instance lookup on every call, with no null check
        // on the result.
        var assetId = int.Parse(Request["assetId"]);
        var awsInstance = awsController.GetAwsInstanceByAwsAssetId(assetId);
        return awsInstance.AwsInstanceId;
    }

    private void PrepareUrls(string urlColumn, string urlDetail, bool hideUrlDetail = true)
    {
        urlColumns.Add(urlColumn);

        // The order of urlDetails follows the row order, so the table must not be sorted or
        // filtered after this call.
        foreach (DataRow dataRow in dataTable.Rows)
        {
            urlDetails.Add(dataRow[urlDetail].ToString());
        }
        /// Hide column with assetid
        if (hideUrlDetail)
        {
            // The column is removed after the ids are copied out, because removing it first would
            // make the reads above throw.
            dataTable.Columns.Remove(urlDetail);
        }

    }
}
