/*
 * Finds the cluster node for the requested asset, keeps its cluster, and loads a table of all
 * nodes in that cluster. PrepareUrls then records the link column name and copies each row's
 * AssetId into urlDetails before it removes that column from the table. Because of this order,
 * dataTable must be filled before PrepareUrls runs.
 */
using System.Collections.Generic;
using System.Data;
using LS;
using Enums = LS.Enums;
using System;
using LS.Controllers;
using LS.Controllers.WindowsCluster;
using LS.DAL.Windows;
using LS.IDAL.Windows;
using LS.Models.WindowsCluster;

public partial class Asset_WindowsCluster_WindowsClusterInformation : NoViewStatePage
{
    public DataTable dataTable;
    public List<string> urlColumns = new List<string>();
    public List<string> urlDetails = new List<string>();
    public string imagePath;
    public string title;
    public WindowsCluster windowsCluster;

    public License Licence;

    private WindowsClusterNodeController _windowsClusterNodeController =
        new WindowsClusterNodeController(new WindowsClusterNodeRepository());

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Enums.Permission.AssetFieldView);
        Licence = (License)CacheController.GetFromCache(Enums.CacheItem.License);
        
        FillObjectWithWindowsCluster();  
    }

    private void FillObjectWithWindowsCluster()
    {
        int assetId = int.Parse(Request["assetId"]);
        WindowsClusterNode windowsClusterNode =
            _windowsClusterNodeController.GetWindowsClusterNodeByAssetId(assetId, true);
        // The asset must resolve to a node, because a null result makes this member access throw.
        windowsCluster = windowsClusterNode.WindowsCluster;

        WindowsClusterNodeController cc = new WindowsClusterNodeController();

        dataTable = cc.GetWindowsClusterNodesByWindowsClusterId(windowsClusterNode.WindowsClusterId);

        imagePath = General.GetImagePath("cluster16.png");
        PrepareUrls("cluster node", "AssetId");
    }

    //Sets urlDetail Column, so url link can be made for that asset.
    private void PrepareUrls(string urlColumn, string urlDetail, bool hideUrlDetail = true)
    {
        // The column name is added once per call, whatever the row count, so an empty table still
        // gets a link column.
        urlColumns.Add(urlColumn);

        // Get data from urlDetail column and store in List
        foreach (DataRow rw in dataTable.Rows)
        {
            // Each entry sits at the same index as its row. For example, rows with AssetId 12 and
            // 15 give ["12","15"]. A missing column makes the indexer throw.
            urlDetails.Add(rw[urlDetail].ToString());
        }

        if (hideUrlDetail)
        {
            // The column is removed only after every value has been read, so the values survive
            // even though the column is hidden.
            dataTable.Columns.Remove(urlDetail);
        }
    }
}
