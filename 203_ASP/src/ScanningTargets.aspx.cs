/*
 * Code-behind for the scanning targets page. Page_Load builds the view model through
 * ScanningTargets.Load. The helper methods turn text flags into HTML attributes for the markup.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;
using LS;
using LS.CF;
using LS.Enums;
using LS.Models.ViewModels;
using LS.Controllers;

public partial class Scanning_ScanningMethods_ScanningTargets : NoViewStatePage
{
    public ScanningTargetsViewModel ViewModel;

    protected void Page_Load(object sender, EventArgs e)
    {
        ViewModel = ScanningTargets.Load();
    }

    public string ConvertChecked(string s)
    {
        if (ConvertBoolean(s))
            return "checked='checked'";
        return "";
    }

    public string ConvertDisabled(string s)
    {
        if (!ConvertBoolean(s))
            return "disabled='disabled'";
        return "";
    }

    /// <summary>
    /// bool.Parse accepts "true" or "false" in any case, with surrounding spaces allowed. Null, "1"
    /// or "yes" throw and are read as false, so ConvertChecked leaves the box unchecked and
    /// ConvertDisabled disables it.
    /// </summary>
    public bool ConvertBoolean(string s)
    {
        try
        {
            return bool.Parse(s);
        }
        catch
        {
            return false;
        }
    }

    public LS.License LsLicense = (LS.License)LS.Controllers.CacheController.GetFromCache(CacheItem.License);

    /// <summary>
    /// Holds nine target types. The readonly modifier fixes only the reference, so the list's
    /// contents can still change.
    /// </summary>
    public readonly List<ScanningTargetType> FeatureGatedTargets = new List<ScanningTargetType>{
        LS.Enums.ScanningTargetType.AwsEc2,
        LS.Enums.ScanningTargetType.AwsService,
        LS.Enums.ScanningTargetType.AzureEntra,
        LS.Enums.ScanningTargetType.AzureSubscription,
        LS.Enums.ScanningTargetType.AzureVm,
        LS.Enums.ScanningTargetType.EntraId,
        LS.Enums.ScanningTargetType.GoogleCloudPlatform,
        LS.Enums.ScanningTargetType.ServiceNow,
        LS.Enums.ScanningTargetType.NutanixPrism
    };
}
