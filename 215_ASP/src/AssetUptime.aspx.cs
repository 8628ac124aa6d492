/*
 * Code-behind for the asset uptime view. Page_Load checks the Webinventory role and reads its
 * scale values from the query string. LS.CF.AssetUptime.Load then fills the public arrays and
 * counters through out parameters, and the page markup reads them.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LS;
using System.Web.UI.DataVisualization.Charting;
using System.Data.SqlClient;
using LS.Enums;
using LS.WS.ReportingHelper;

public partial class AssetUptime : LS.NoViewStatePage
{
	protected void Page_Load(object sender, EventArgs e) {
		User.Current().CheckRoleRedirect(Permission.Webinventory);

		// Int32.Parse throws if minpix or height is missing or not numeric, so the field defaults
		// of 1 and 15 are only kept when these lines are never reached.
		minutesPerPixel = Int32.Parse(Request["minpix"]);
		heightCalendarrows = Int32.Parse(Request["height"]);
		// The out arguments replace every field initializer below. lastseen must be present,
		// because ToString is called on it directly.
		LS.CF.AssetUptime.Load(sender,e,out DsUptimeData, out DsMinutesOn, out DsDateList, minutesPerPixel, this.Request["lastseen"].ToString(), out averageDaysOn, out weekdays, out weekdaysontotal, out daysbefore);

	}

	public int[] DsMinutesOn = new int[7];
	/// <summary>
	/// This 7 by 360 grid is only a starting value; Load hands back its own array through the out
	/// parameter.
	/// </summary>
	public int[,] DsUptimeData = new int[7, 360];
	public List<KeyValuePair<string, DateTime>> DsDateList = new List<KeyValuePair<string, DateTime>>();
	public int[] averageDaysOn = new int[7];
	public int minutesPerPixel = 1;
	public int heightCalendarrows = 15;
    public int weekdays;
    public int weekdaysontotal;
    public bool daysbefore;
}
