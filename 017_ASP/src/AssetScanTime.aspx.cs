/*
 * Page class built on WebPageBase for AssetScanTime; it supplies a new AssetScanTime and leaves
 * BindData empty.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using LS;
using LS.Data;
using System.Web;
using LS.BaseClasses;
using LS.CustomControls;
using LS.WS;
using LS.Enums;
using LS.Models;
using LS.Models.Assets;

public partial class Asset_AssetScanTime : WebPageBase<AssetScanTime>
{
    /// <summary>
    /// Each page instance gets its own new AssetScanTime, passed to the base constructor.
    /// </summary>
    public Asset_AssetScanTime()
        : base(new AssetScanTime())
    {

    }

    protected override void BindData()
    {
        
    }
}
