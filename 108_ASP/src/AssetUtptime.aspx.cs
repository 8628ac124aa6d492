/*
 * Serves an asset uptime view. It checks that the user may view technical data, reads the scale
 * and row height from the query string, and lets LS.CF.AssetUptime.Load fill the public fields
 * through ref parameters.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class AssetUptime : LS.NoViewStatePage, System.Web.SessionState.IRequiresSessionState, System.Web.SessionState.IReadOnlySessionState
{
    public int[] DsMinutesOn = new int[7];
    /// <summary>
    /// Has seven rows of 360 entries each.
    /// </summary>
    public int[,] DsUptimeData = new int[7, 360];
    public List<KeyValuePair<string, DateTime>> DsDateList = new List<KeyValuePair<string, DateTime>>();
    public int[] averageDaysOn = new int[7];
    public int minutesPerPixel = 1;
    public int weekdays;
    public int weekdaysontotal;
    public int heightCalendarrows = 15;
    public bool daysbefore;
       
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.CF_CanViewTech);

        // int.Parse throws if "minpix" or "height" is missing or not a whole number.
        minutesPerPixel = int.Parse(Request["minpix"]);
        heightCalendarrows = int.Parse(Request["height"]);
        // If "lastseen" is missing, Request returns null and calling ToString on it throws a
        // NullReferenceException.
        LS.CF.AssetUptime.Load(sender, e, ref DsUptimeData, ref DsMinutesOn, ref DsDateList, minutesPerPixel, Request["lastseen"].ToString(), ref averageDaysOn, ref weekdays, ref weekdaysontotal, ref daysbefore);
    }
}
