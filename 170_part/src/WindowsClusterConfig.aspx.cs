/*
 * Builds the links, icon and title that a Windows cluster configuration page shows, all from query
 * string values. Page_Load first checks the asset view permission and loads the licence from
 * cache. It then builds the section URL: the guest log section always uses the shared data table
 * view, and any other section must pass IsSectionPageName. Finally it picks an icon and rewrites
 * the section name for display.
 */
using System;
using System.Web;

using LS.Controllers.WindowsCluster;
using LS.DAL.Windows;
using LS.Enums;

public partial class Asset_WindowsCluster_WindowsClusterConfig : LS.NoViewStatePage
{
    public LS.License Licence;

    public string lastScanRowPath = "";
    public string sectionPath = "";
    public string sectionName = "";
    public string imagePath = "";
    public bool showAll = false;

    private WindowsClusterNodeController _windowsClusterNodeController = new WindowsClusterNodeController(new WindowsClusterNodeRepository());

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.AssetView);

        this.Licence = (LS.License)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.CurrentLicence);

        lastScanRowPath = LS.General.PathPrefix() + "Asset/Helpers/LastScanRow.aspx?assetid=" + Request["assetid"] + "&cfgname=" + Request["cfgname"];
        sectionName = Request["subdet"];
        if (sectionName.Equals("WindowsClusterLogForGuest"))
        {
            sectionPath = LS.General.PathPrefix() + "Asset/WindowsCluster/SummarySections/ConfigDataTableView.aspx?assetid=" + Request["assetid"] + "&subdet=" + Request["subdet"];
        }
        else
        {
            // A name that fails the check gets a 404, so it is never put into the URL.
            if (!IsSectionPageName(sectionName))
            {
                throw new HttpException(404, "Not Found");
            }
            // For example, subdet=WindowsClusterLog and assetid=7 give
            // ".../SummarySections/WindowsClusterLog.aspx?assetid=7".
            sectionPath = LS.General.PathPrefix() + "Asset/WindowsCluster/SummarySections/" + sectionName + ".aspx?assetid=" + Request["assetid"];
        }

        // icons
        switch (LS.Strings.LCase(sectionName))
        {
            // The name is lowercased first, so matching ignores case; unmatched sections leave
            // imagePath empty.
            case "windowscluster":
            case "windowsclusterinformation":
                {
                    imagePath = LS.General.GetImagePath("clusters16.png");
                    break;
                }
            case "windowsclusterlog":
                {
                    imagePath = LS.General.GetImagePath("event.png");
                    break;
                }
        }

        // larger section name for display
        sectionName = LS.Strings.UCaseFirst(LS.Strings.LCase(LS.Strings.CamelCaseSplit(sectionName)));
    }

    private static bool IsSectionPageName(string name)
    {
        // Rejects empty names and any name with path separators, query, fragment or escape
        // characters, a colon, a tilde, or "..".
        return name.Length > 0
            && name.IndexOfAny(new[] { '/', '\\', '?', '#', '&', ':', '%', '~' }) < 0
            && !name.Contains("..");
    }
}
