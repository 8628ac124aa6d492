/*
 * Builds the link to a nested view for one ChromeOS configuration section, along with the
 * section's icon, its display title and a parameter string. All of these come from query-string
 * values. When only AssetId is supplied, the ChromeOsId is looked up from the asset's ChromeOS
 * record. The "chromeosentity" section points to ConfigObjectView.aspx, and every other section
 * points to ConfigDataTableView.aspx.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS;
using Enums = LS.Enums;
using LS.Controllers;
using LS.Controllers.ChromeOs;
using LS.DAL;
using LS.Models.ChromeOs;

public partial class Asset_ChromeOs_ChromeOsConfig : NoViewStatePage
{
    public License Licence;

    public int AssetId;
    public int ChromeOsId;
    public string SectionPath;
    public string SectionName;
    public string ImagePath;
    public string Parameters;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Enums.Permission.Asset);
        Licence = (License)CacheController.GetFromCache(Enums.CacheItem.License);

        // A missing parameter becomes 0, but a non-numeric value makes int.Parse throw.
        AssetId = int.Parse(Request["AssetId"] ?? "0");
        ChromeOsId = int.Parse(Request["ChromeOsId"] ?? "0");

        // A ChromeOsId of 0 means it was not supplied. If no record exists for the asset, it stays
        // 0 and is passed on as 0.
        if (ChromeOsId == 0 && AssetId != 0)
        {
            var chromeOs = new ChromeOsController(new ChromeOsRepository()).GetChromeOsByAssetId(AssetId);
            if (chromeOs != null) ChromeOsId = chromeOs.ChromeOsId;
        }

        SectionName = Request["subdet"];

        if (Strings.LCase(SectionName) == "chromeosentity")
        {
            // The link carries the raw subdet value, so it must be built before the switch below
            // renames SectionName for display.
            SectionPath = General.PathPrefix() + "Asset/ChromeOs/ConfigObjectView.aspx?subdet=" + SectionName + "&AssetID=" + AssetId + "&ChromeOsId=" + ChromeOsId;
        }
        else
        {
            SectionPath = General.PathPrefix() + "Asset/ChromeOs/ConfigDataTableView.aspx?subdet=" + SectionName + "&AssetID=" + AssetId + "&ChromeOsId=" + ChromeOsId;
        }

        // A section not listed here leaves ImagePath unset and keeps its name unchanged.
        switch (Strings.LCase(SectionName))
        {
            case "volumes":
                ImagePath = General.GetImagePath("diskpartition.png");
                break;

            case "tpm":
                ImagePath = General.GetImagePath("tpm.png");
                // This rename affects only the displayed title. For example, "tpm" becomes
                // "TrustedPlatformModules" here, and the next step then reformats it.
                SectionName = "TrustedPlatformModules";
                break;

            case "recentusers":
                ImagePath = General.GetImagePath("users.png");
                break;

            case "chromeosentity":
                ImagePath = General.GetImagePath("ChromeOs16.png");
                SectionName = "ChromeOS";
                break;

            case "uptime":
                ImagePath = General.GetImagePath("book.png");
                break;
        }

        // Runs after the switch, so renamed sections are formatted from their new name.
        SectionName = Strings.CamelCaseSplit(Strings.CamelCase(SectionName));
        // Separators are written as "&amp;" so the string can go straight into HTML markup, unlike
        // SectionPath, which uses a plain "&".
        Parameters = "ChromeOsId=" + ChromeOsId + "&amp;AssetID=" + AssetId + "&amp;maindet=chromeos&amp;cfgname=chromeos";
    }
}
