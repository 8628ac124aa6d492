/*
 * Loads one asset's uptime data for a week or month view and sets the display scale for it. A
 * request with any other view sends the user to the asset overview. The asset row is fetched only
 * under the current user's SQL clause and kept in DsAsset. Four settings then supply minutes per
 * pixel and row heights, with built-in defaults when a setting is empty or not numeric.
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

public partial class uptime : System.Web.UI.Page
{
    public int minutesPerPixel = 2;
    public int minutesPerPixelMonth = 3;

    public int heightCalendarrows;
    public int heightCalendarrowsMonth;

    public DataTable DsAsset;

    protected void Page_Load(object sender, EventArgs e)
    {
        Utility.ValidateRequest(this);

        if (Request.QueryString["maindet"] != "month" && Request.QueryString["maindet"] != "week")
            Response.Redirect(General.PathPrefix() + "asset.aspx?AssetId=" + Request.QueryString["AssetId"] +
                              "&maindet=overview");

        int assetId;
        // A missing or non-numeric AssetId leaves assetId at 0.
        int.TryParse(Request.QueryString["AssetId"], out assetId);

        string sql;
        // UPminutes counts minutes since BootTime, and DaysAgo counts days since LastSeen.
        sql =
            "select A.AssetId, A.AgentUpTime, Timestampdiff(minute, A.BootTime, Now()) as UPminutes, datediff(now(), LastSeen) as DaysAgo, A.LastSeen from ASSETS as A where " +
            LS.User.Current().SQLClause("A") +
            " and A.AssetId = " + assetId;
        DsAsset = DBUtil.GetDataset(sql).Tables[0];
        // There is no row when the asset is missing or the user's clause excludes it.
        if (DsAsset.Rows.Count == 0)
        {
            Response.Redirect(General.PathPrefix() + "asset.aspx?AssetId=" + assetId + "&maindet=overview");
        }

        int minutesperpixel = 2;
        int minutesperpixelmonth = 3;
        int height = 12;
        int heightMonth = 12;
        if (LS.General.Setting("WeekColumnWidth") != "")
        {
            // A failed TryParse sets minutesperpixel to 0, so the else branch restores 2. For
            // example, "abc" gives 0 and then 2.
            if (Int32.TryParse(LS.General.Setting("WeekColumnWidth"), out minutesperpixel))
                minutesperpixel = Int32.Parse(LS.General.Setting("WeekColumnWidth"));
            else minutesperpixel = 2;
        }
        if (LS.General.Setting("WeekMonthColumnWidth") != "")
        {
            if (Int32.TryParse(LS.General.Setting("WeekMonthColumnWidth"), out minutesperpixelmonth))
                minutesperpixelmonth = Int32.Parse(LS.General.Setting("WeekMonthColumnWidth"));
            else minutesperpixelmonth = 3;
        }
        if (LS.General.Setting("WeekRowHeight") != "")
        {
            if (Int32.TryParse(LS.General.Setting("WeekRowHeight"), out height))
                height = Int32.Parse(LS.General.Setting("WeekRowHeight"));
            else height = 12;
        }
        if (LS.General.Setting("WeekMonthRowHeight") != "")
        {
            if (Int32.TryParse(LS.General.Setting("WeekMonthRowHeight"), out heightMonth))
                heightMonth = Int32.Parse(LS.General.Setting("WeekMonthRowHeight"));
            else heightMonth = 12;
        }

        // The public fields change only here, after all four settings are resolved.
        minutesPerPixel = minutesperpixel;
        minutesPerPixelMonth = minutesperpixelmonth;

        heightCalendarrows = height;
        heightCalendarrowsMonth = heightMonth;
    }
}
