/*
 * Loads the rows for one ChromeOS section, chosen by subdet: volumes, TPMs, recent users or
 * active-time ranges. The rows go into a single list of objects. Each loader also sets the section
 * icon and ShownColumns, which maps lower-case property names to header text, and some set
 * memory-valued columns or a display title. When only AssetId is given, ChromeOsId is resolved
 * from the asset's record. An unknown subdet leaves the list and column map empty.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS;
using Enums = LS.Enums;
using LS.Controllers;
using LS.Controllers.ChromeOs;
using LS.DAL;

public partial class Asset_ChromeOs_ConfigDataTableView : NoViewStatePage
{
    public List<object> DataList;

    public string ImagePath;
    public int AssetId;
    public int ChromeOsId;
    public string Title;
    public License Licence;
    
    public Dictionary<string, string> ShownColumns = new Dictionary<string, string>();

    public List<string> MemoryColumns = new List<string>();

    private readonly ChromeOsController _chromeOsController = new ChromeOsController(new ChromeOsRepository());

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Enums.Permission.Asset);
        Licence = (License)CacheController.GetFromCache(Enums.CacheItem.License);

        Title = Request["subdet"];
        // Starts empty so an unmatched subdet yields an empty list rather than null.
        DataList = new List<object>();

        AssetId = int.Parse(Request["AssetId"] ?? "0");
        ChromeOsId = int.Parse(Request["ChromeOsId"] ?? "0");

        // Same fallback as on the config page: a ChromeOsId of 0 is replaced by the asset's
        // record, if one exists.
        if (ChromeOsId == 0 && AssetId != 0)
        {
            var chromeOs = new ChromeOsController(new ChromeOsRepository()).GetChromeOsByAssetId(AssetId);
            if (chromeOs != null) ChromeOsId = chromeOs.ChromeOsId;
        }
        
        switch (Strings.LCase(Title))
        {
            case "volumes":
                FillObjectWithVolumes();
                break;
            case "tpm":
                FillObjectWithTpms();
                break;
            case "recentusers":
                FillObjectWithRecentUsers();
                break;
            case "uptime":
                FillObjectWithActiveTimeRanges();
                break;
        }
    }

    private void FillObjectWithVolumes()
    {
        // Cast<object> lets one field hold rows of whichever section type was loaded.
        DataList = _chromeOsController.GetChromeOsVolumes(ChromeOsId).Cast<object>().ToList();
        ImagePath = General.GetImagePath("volume.png");
        ShownColumns = new Dictionary<string, string>
        {
            {"volumeid", "Volume ID"},
            {"storagefree", "Storage free"},
            {"storagetotal", "Storage total"}
        };
        // Both storage columns are also in ShownColumns and are marked here to be shown as memory
        // amounts.
        MemoryColumns = new List<string>
        {
            "storagefree",
            "storagetotal",
        };
    }

    private void FillObjectWithTpms()
    {
        DataList = _chromeOsController.GetChromeOsTpms(ChromeOsId).Cast<object>().ToList();
        ImagePath = General.GetImagePath("tpm.png");
        ShownColumns = new Dictionary<string, string>
        {
            {"family", "Family"},
            {"firmwareversion", "Firmware version"},
            {"manufacturercode", "Manufacturer code"},
            {"speclevel", "Spec level"},
            {"modelnumber", "Model number"},
            {"vendorspecific", "Vendor specific"},
        };
        // Only the TPM section replaces Title, and it does so after the data is loaded. The other
        // sections keep the raw subdet value.
        Title = "TrustedPlatformModules";
    }

    private void FillObjectWithRecentUsers()
    {
        DataList = _chromeOsController.GetChromeOsRecentUsers(ChromeOsId).Cast<object>().ToList();
        ImagePath = General.GetImagePath("user.png");
        // Recent users expose a single column.
        ShownColumns = new Dictionary<string, string>
        {
            {"user", "User"},
        };
    }

    private void FillObjectWithActiveTimeRanges()
    {
        // Uptime needs a further permission on top of the Asset check in Page_Load, and it is
        // checked before any data is fetched.
        LS.User.Current().CheckRoleRedirect(Enums.Permission.Asset_DetailChromeOsBook);
        DataList = _chromeOsController.GetChromeOsActiveTimeRanges(ChromeOsId).Cast<object>().ToList();
        ImagePath = General.GetImagePath("book_open.png");
        ShownColumns = new Dictionary<string, string>
        {
            {"date", "Date"},
            {"activetime", "Active Time"},
        };
    }
}
