/*
 * Resolves the cluster node for the requested asset and exposes its cluster id and node id as
 * strings for the page's markup.
 */
using System;
using LS;
using Enums = LS.Enums;
using LS.Controllers;
using LS.Controllers.WindowsCluster;
using LS.DAL.Windows;
using LS.IDAL.Windows;
using LS.Models.WindowsCluster;

public partial class Asset_WindowsCluster_WindowsClusterLog : NoViewStatePage
{
    public string windowsClusterId;
    public string windowsClusterNodeId;
    public License Licence;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Enums.Permission.AssetFieldView);
        Licence = (License)CacheController.GetFromCache(Enums.CacheItem.License);

        int assetId = int.Parse(Request["assetId"]);
        WindowsClusterNode windowsClusterNode =
            new WindowsClusterNodeController(new WindowsClusterNodeRepository()).GetWindowsClusterNodeByAssetId(assetId, true);
        // The asset must map to a node, because a null result throws here before either id is set.
        windowsClusterId = windowsClusterNode.WindowsClusterId.ToString();
        windowsClusterNodeId = windowsClusterNode.WindowsClusterNodeId.ToString();
    }
}
