/*
 * Fills a multi-row table for one AWS configuration list, picked by "subdet", and records which
 * columns need special display. Tags, volumes and interfaces are loaded by instance id, which is
 * resolved from the asset id. Instances and VPC security groups are loaded by container id. The
 * public column lists are filled as the side effect of each fill method, so they only make sense
 * after Page_Load has run.
 */
using System;
using System.Collections.Generic;
using System.Data;
using AttachmentController = LS.Controllers.AttachmentController;
using LS;
using LS.Controllers;
using LS.Controllers.Aws;
using LS.DAL.Aws;
using LS.Enums;

public partial class Asset_Aws_ConfigDataTableView : NoViewStatePage
{
    public DataTable dataTable;
    public string imagePath;
    public string title;
    public License Licence;

    /// <summary>
    /// Each list holds column names that the fill methods mark for size, hover or link display.
    /// </summary>
    public List<string> memoryColumns = new List<string>();
    public List<string> hoverColumns = new List<string>();
    public List<string> urlColumns = new List<string>();
    /// <summary>
    /// Holds one link value per table row, in row order, matching urlColumns.
    /// </summary>
    public List<string> urlDetails = new List<string>();
    private AwsController awsController = new AwsController(new AwsRepository());

    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(Permission.AssetBasics);

        // Load the licence so we know what we have
        Licence = (License)CacheController.GetFromCache(CacheItem.License);

        title = Request["subdet"];
        dataTable = new DataTable();
        // An unknown section leaves the table empty and all the column lists empty.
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

        // Throws if "subdet" has fewer than three characters.
        title = title.Substring(3);
    }

    private void FillObjectWithTags()
    {
        dataTable = awsController.GetAwsTagsByAwsInstanceId(GetAwsInstanceId());
        imagePath = General.GetImagePath("aws_tags16.png");

        hoverColumns.Add("value");
    }

    private void FillObjectWithVolumes()
    {
        dataTable = awsController.GetAwsVolumesByAwsInstanceId(GetAwsInstanceId());
        imagePath = General.GetImagePath("diskpartition.png");

        memoryColumns.Add("size");
    }

    private void FillObjectWithInterfaces()
    {
        dataTable = awsController.GetAwsNetworkInterfacesByAwsInstanceId(GetAwsInstanceId());
        imagePath = General.GetImagePath("network.png");
        hoverColumns.Add("privatedns");
    }

    private void FillObjectWithInstances()
    {
         var awsAssetId = Int32.Parse(Request["assetId"]);
         // The whole container is loaded only so that its id can be used.
         var awsContainer = awsController.GetAwsContainerByAssetId(awsAssetId, true, true, true, true, true, true, true, true, true, true, true);

         dataTable = awsController.GetAwsInstancesByAwsContainerId(awsContainer.AwsContainerId);
        // Throws if the query result has no "AMIGroupID" column.
        dataTable.Columns["AMIGroupID"].Caption = "AMI Group ID";
        imagePath = General.GetImagePath("aws_instance16.png");

        // Each instance name links using that row's AssetId, and the AssetId column is then
        // hidden.
        PrepareUrls("name", "AssetId");
    }

    private void FillObjectWithVPCSecurityGroups()
    {
        var awsAssetId = Int32.Parse(Request["assetId"]);
        var awsContainer = awsController.GetAwsContainerByAssetId(awsAssetId, true, true, true, true, true, true, true, true, true, true, true);

        dataTable = awsController.GetAwsSecurityGroupByAwsContainerId(awsContainer.AwsContainerId);
        imagePath = General.GetImagePath("Security.png");

        hoverColumns.Add("name");
    }

    private int GetAwsInstanceId()
    {
        var awsAssetId = Int32.Parse(Request["assetId"]);
        return awsController.GetAwsInstanceByAwsAssetId(awsAssetId).AwsInstanceId;
    }

    /// <summary>
    /// Must run after dataTable is filled, because it reads every row. For example, three rows add
    /// three urlDetails entries, and by default the source column is removed only after its values
    /// are copied.
    /// </summary>
    private void PrepareUrls(string urlColumn, string urlDetail, bool hideUrlDetail = true)
    {
        urlColumns.Add(urlColumn);
        foreach (DataRow dr in dataTable.Rows)
        {
            urlDetails.Add(dr[urlDetail].ToString());
        }

        if (hideUrlDetail)
        {
            dataTable.Columns.Remove(urlDetail);
        }
    }
}
