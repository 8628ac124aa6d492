/*
 * For subdet "chromeosentity", loads the ChromeOS record for the given AssetId and exposes its
 * public properties sorted by name. It also fills lists of lower-case column names to hide or to
 * treat as memory sizes. Any other subdet leaves Data null and the lists empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS;
using Enums = LS.Enums;
using LS.Controllers;
using LS.Controllers.ChromeOs;
using LS.DAL;

public partial class Asset_ChromeOs_ConfigDataTableRowView : NoViewStatePage
{
    public object Data;
    public int AssetId;
    public List<string> ExcludedColumns = new List<string>();
    public List<PropertyInfo> Properties = new List<PropertyInfo>();

    public List<string> MemoryColumns = new List<string>();

    public License Licence;

    private readonly ChromeOsController _chromeOsController = new ChromeOsController(new ChromeOsRepository());
    
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Enums.Permission.Asset);
        Licence = (License)CacheController.GetFromCache(Enums.CacheItem.License);

        AssetId = int.Parse(Request["AssetId"] ?? "0");

        switch (Strings.LCase(Request["subdet"]))
        {
            case "chromeosentity":
                FillObjectWithChromeOs();
                break;
        }
    }

    private void FillObjectWithChromeOs()
    {
        Data = _chromeOsController.GetChromeOsByAssetId(AssetId);
        if (Data != null)
        {
            // Reflection runs on the runtime type, and sorting by name fixes the display order. If
            // no record is found, Properties stays empty.
            Properties = Data.GetType().GetProperties().OrderBy(x => x.Name).ToList();
        }

        // Entries are lower case, so they match property names only when those names are compared
        // lower-cased.
        ExcludedColumns = new List<string>
        {
            "assetid",
            "chromeosid",
            "username",
            "userdomain",
            "displayname"
        };

        // Names the property whose value is a memory amount rather than a plain number.
        MemoryColumns = new List<string>{
            "systemramtotal",
        };
    }
}
