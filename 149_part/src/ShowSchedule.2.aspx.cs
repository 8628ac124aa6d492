/*
 * Renders a read-only summary of a scan schedule inside one form, with the layout chosen by the
 * request's "type" value and the values read from SchedInformation by key. FrameworkInitialize
 * creates the form with RenderScheduleForm as its render delegate. Render then writes a
 * time-picker script and a style block before the form on every request. Day rows come from the
 * keys Day1 to Day7 and their matching "time" keys. The interval row comes from Recurring,
 * Waittime and Minutes, or from EveryX and EveryXvalue for event log scans.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public partial class Scanning_ScanningMethods_ShowSchedule
{
    /// <summary>
    /// Indexed by day - 1, so key Day1 is Monday and Day7 is Sunday.
    /// </summary>
    private static readonly string[] DayNames = { "monday", "tuesday", "wednesday", "thursday", "friday", "saturday", "sunday" };

    protected HtmlForm frmEditIpRangeSchedule;

    protected override void FrameworkInitialize()
    {
        base.FrameworkInitialize();
        ResponseEncoding = "utf-8";
        EnableViewState = false;
        EnableEventValidation = false;

        frmEditIpRangeSchedule = new HtmlForm();
        frmEditIpRangeSchedule.ID = "frmEditIpRangeSchedule";
        frmEditIpRangeSchedule.SetRenderMethodDelegate(RenderScheduleForm);
        Controls.Add(frmEditIpRangeSchedule);

        // After ValidateInput, later reads of Request values such as Request["type"] go through
        // request validation, which throws on input that looks like markup.
        Request.ValidateInput();
    }

    protected void Page_PreRender(object sender, EventArgs e)
    {
        Response.CacheControl = "no-cache";
        Response.AddHeader("Pragma", "no-cache");
        Response.Expires = -1;
    }

    protected override void Render(HtmlTextWriter writer)
    {
        writer.Write(
            "<script type=\"text/javascript\">" +
            "    $('.time').LSTimePicker();" +
            "</script>" +
            "<style type=\"text/css\">" +
            "     .scanschedule td{ border: none;}" +
            "     .scanschedule {border-spacing:0;}" +
            "</style>"
            );
        frmEditIpRangeSchedule.RenderControl(writer);
    }

    private void RenderScheduleForm(HtmlTextWriter writer, Control container)
    {
        string type = Request["type"];
        // Without a "type" value the form is rendered empty.
        if (type == null) return;

        // The days-only types list weekday times and no interval; EventlogScan shows only the
        // interval; every other type shows both.
        bool daysOnly = type == "Workgroup" || type == "Adsischedule" || type == "userschedule";
        bool eventlogScan = type == "EventlogScan";

        if (!eventlogScan)
        {
            writer.Write("<table class=\"scanschedule\" style=\"width:100%; height:100%\" >");

            bool anyDay = false;
            for (int day = 1; day <= 7; day++)
            {
                if (!(bool)SchedInformation["Day" + day]) continue;
                anyDay = true;

                string rowStyle = day == 1 ? "height:28px;vertical-align: central" : "height:28px";
                // The stored time is parsed and rewritten in 24-hour form, so "14:05:00" becomes
                // "14:05". A value that does not parse as a date throws here.
                string time = DateTime.Parse(SchedInformation["Day" + day + "time"].ToString()).ToString("HH:mm");
                writer.Write("<tr style=\"" + rowStyle + "\">");
                writer.Write("<td class=\"scheduleDay\"></td>");
                writer.Write("<td>Scheduled every " + DayNames[day - 1] + " at " + HttpUtility.HtmlEncode(time) + "</td>");
                writer.Write("</tr>");
            }

            // The placeholder appears only when no day is enabled and the type shows no interval
            // row: either it is days-only or Recurring is false.
            if (!anyDay && (daysOnly || !(bool)SchedInformation["Recurring"]))
            {
                writer.Write("<tr style=\"height:28px\"><td>No Schedule Information</td></tr>");
            }

            writer.Write("</table>");
        }

        if (!daysOnly)
        {
            writer.Write("<table>");
            if (!eventlogScan)
            {
                if ((bool)SchedInformation["Recurring"])
                {
                    writer.Write("<tr style=\"height:28px\"><td style=\"border: none;\">Runs every " + HttpUtility.HtmlEncode(SchedInformation["Waittime"]) + " ");
                    // Minutes true selects minutes, false selects hours; Waittime 30 with Minutes
                    // false reads "Runs every 30 Hours".
                    writer.Write((bool)SchedInformation["Minutes"] ? "  Minute(s) " : " Hours ");
                    writer.Write("</td></tr>");
                }
            }
            else
            {
                writer.Write("<tr style=\"height:28px\"><td style=\" border: none;\">Runs every " + HttpUtility.HtmlEncode(SchedInformation["EveryXvalue"]) + " ");
                // Only the exact value "M" means minutes; any other EveryX value is shown as
                // hours.
                writer.Write(SchedInformation["EveryX"].ToString() == "M" ? "  Minute(s) " : " Hours ");
                writer.Write("</td></tr>");
            }
            writer.Write("</table>");
        }
    }
}
