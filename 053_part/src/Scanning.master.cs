/*
 * Builds the master page for the scanning section. On init it asks the scanning controller for the
 * master view model, runs any error result the model carries, and then marks which sidebar entries
 * are active for the current request path or "det" query value. Before that, pre-init sets the
 * main master's active tab to "scanning".
 */
using System;
using System.Linq;
using LS;
using LS.Controllers;
using LS.Models;
using System.Web;
using System.Web.UI;
using LS.Models.Attributes;
using System.Web.UI.HtmlControls;
using LS.Controllers.AssetRadar;

public partial class ScanningMaster : System.Web.UI.MasterPage
{
    [NoCache]
    public InfoBlocks ScanningInfoBlocks { get; set; }
    private IScanningController _Controller;
    public IScanningController Controller
    {
        // Creates a ScanningController on first read when none was set, so the getter never
        // returns null.
        get { return _Controller ?? (_Controller = new ScanningController()); }
        set { _Controller = value; }
    }
    public ScanningMasterModel ViewModel { get; set; }
    public bool IsLoadcurrentscanningvalues { get; set; }

    protected void Page_PreInit(object sender, EventArgs e)
    {
        // Sets a static value on MainMaster, so it applies beyond this page instance.
        MainMaster.COActiveTab = "scanning";
        Controller = Controller ?? new ScanningController();
    }

    protected void Page_Init(object sender, EventArgs e)
    {
        Controller = Controller ?? new ScanningController();
        ViewModel = Controller.Master();
        // The error result is executed, and then the method goes on to mark the sidebar.
        if (ViewModel.ErrorResult != null)
        {
            ViewModel.ErrorResult.ExecuteResult(HttpContext.Current);
        }

        IsLoadcurrentscanningvalues = false;

        foreach (var item in ViewModel.SidebarItems)
        {
            // An entry matches when its path equals the request path, or when a non-empty "det" is
            // present and its path ends with it; for example, det=5 matches a path ending in
            // "?det=5".
            item.IsActive = item.URLRewritePath == Request.Path ||
                            (!string.IsNullOrEmpty(Request.Params["det"]) && item.URLRewritePath.EndsWith("?det=" + Request.Params["det"]));
            if (item.IsActive)
            {
                if (item.SelectionName == "SelectPageTab")
                {
                    // For tab-selection entries, this replaces the match with whether any tab is
                    // active, so it can turn back to false.
                    item.IsActive = item.TabList.Any(x => x.IsActive);
                }
                if (item.SubSidebarItems != null)
                {
                    // An active sub-item sets the entry active again even if the tab check cleared
                    // it.
                    item.IsActive = item.IsActive || item.SubSidebarItems.Any(x => x.IsActive);
                }
            }
        }
    }
}
