/*
 * After the dashboard permission check, reads minpix and height from the query string, then lets
 * the shared Load routine fill the uptime arrays, date list and weekday totals by reference.
 */
using LS;
using LS.CF;
using LS.Enums;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using static LS.CF.AssetUptime;

public partial class AssetUptime : LS.NoViewStatePage
{
    public int[] DsMinutesOn = new int[7];
    /// <summary>
    /// Allocated as 7 by 360 before Load runs, with the same seven rows as DsMinutesOn and
    /// averageDaysOn.
    /// </summary>
    public int[,] DsUptimeData = new int[7, 360];
    public List<KeyValuePair<string, DateTime>> DsDateList = new List<KeyValuePair<string, DateTime>>();
    public int[] averageDaysOn = new int[7];
    public int minutesPerPixel = 1;
    public int heightCalendarrows = 15;
    public int weekdays;
    public int weekdaysontotal;
    public bool daysbefore;

    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(Permission.Dashboard.Show);
        // int.Parse throws if minpix or height is missing or non-numeric, so the defaults of 1 and
        // 15 are always replaced when loading succeeds.
        minutesPerPixel = int.Parse(Request["minpix"]);
        heightCalendarrows = int.Parse(Request["height"]);

        // Request["lastseen"].ToString() throws if lastseen is absent.
        Load(sender, e, ref DsUptimeData, ref DsMinutesOn, ref DsDateList, minutesPerPixel, Request["lastseen"].ToString(), ref averageDaysOn, ref weekdays, ref weekdaysontotal, ref daysbefore);
    }
}
