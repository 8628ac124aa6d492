/*
 * Handles page load for a section view: it checks the current user against the asset permission,
 * reads the licence from cache, and builds two relative URLs from the assetid, cfgname and subdet
 * query values. It then picks an icon for the section and turns the section name into a display
 * label.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS.Enums;
using LS;
using LS.Controllers;
using LS.Controllers.WindowsCluster;
using LS.DAL.Windows;

public partial class Asset_HyperVLog_HyperVLogConfig : LS.NoViewStatePage
{
    public global::LS.License Licence;
    public string lastScanRowPath;
    public string sectionPath;
    public string sectionName;
    public string imagePath;
    public bool showAll;
    private WindowsClusterNodeController _windowsClusterNodeController = new WindowsClusterNodeController(new WindowsClusterNodeRepository());

    protected void Page_Load(object sender, EventArgs e)
    {
        var user = LS.User.Current();
        user.CheckRoleRedirect(LS.Enums.Permission.Asset);
        Licence = (global::LS.License)CacheController.GetFromCache(LS.Enums.CacheItem.Licence);

        sectionName = Request["subdet"];
        // Each query value is URL-encoded so characters such as & in it cannot split the query
        // string.
        lastScanRowPath = General.PathPrefix() + "Asset/Helpers/LastScanRow.aspx?assetid=" + HttpUtility.UrlEncode(Request["assetid"]) + "&cfgname=" + HttpUtility.UrlEncode(Request["cfgname"]);
        sectionPath = General.PathPrefix() + "Asset/HyperVLog/SummarySections/ConfigDataTableView.aspx?assetid=" + HttpUtility.UrlEncode(Request["assetid"]) + "&subdet=" + HttpUtility.UrlEncode(Request["subdet"]);

        // Lower-casing makes the match case-insensitive. Any other section leaves imagePath unset.
        switch (Strings.LCase(sectionName))
        {
            case "hypervlogforguest":
            case "hypervlog":
                imagePath = General.GetImagePath("event.png");
                break;
        }
        // This runs after the switch, so the match sees the raw query value.
        sectionName = Strings.CamelCaseSplit(Strings.CamelCase(sectionName));
    }
}
