/*
 * Page_Load limits the widget to administrators, then lets a shared scan-status loader assign the
 * disk-size, queue and warning fields through ref parameters.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using LS;
using LS.Controllers;
using LS.Models;
using Enums = LS.Enums; // the LS namespace the code names by its last part

public partial class Widgets_scanstatus : LS.BaseControl
{
    public bool AssetRecommedation;
    public long Barsize;
    /// <summary>
    /// Default bar colour, kept unless the loader assigns another.
    /// </summary>
    public string Barcolor = "diskblue";
    public DataTable DsScanqueue;
    public long Free;
    public bool Serverdown;
    public long Totalsize;
    public long Used;
    public bool ShowSizeWarning;
    public Enums.SiteMode SiteMode;
    /// <summary>
    /// Read from the cache when the control is constructed; the cast yields null when the cache
    /// returns null and throws InvalidCastException when it holds another type.
    /// </summary>
    public License license = (License)CacheController.GetFromCache(Enums.CacheItem.License);

    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(Enums.Permission.Administrator);
        LS.Widgets.ScanStatus.Load(sender, e, ref Serverdown, ref Totalsize, ref Used, ref Free, ref Barsize, ref Barcolor, ref DsScanqueue, ref AssetRecommedation, ref ShowSizeWarning, ref SiteMode);
    }
}
