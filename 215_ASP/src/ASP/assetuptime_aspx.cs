/*
 * Renders an asset uptime calendar as HTML. Each day of a chosen month or week becomes a row of
 * coloured image segments, built from DsUptimeData states and the change times in DsDateList,
 * followed by on-time totals and averages from DsMinutesOn, weekdays and weekdaysontotal. The
 * class extends AssetUptime, which supplies those fields. The constructor records file
 * dependencies once, FrameworkInitialize builds the control tree and turns on request validation,
 * and the registered render delegate produces all output through @__Render__control1. The query
 * values action, month, weeksback and year choose the layout and the period shown.
 */
namespace ASP {
    using System;
    using System.Globalization;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.Security.AntiXss;
    using System.Dynamic;
    using Newtonsoft.Json;
    using System.Web.UI.WebControls.WebParts;

    [global::System.Runtime.CompilerServices.CompilerGenerated()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Web.PageCompiler.PageParserFilter", "11.0.0.0")]
    public class assetuptime_aspx : global::AssetUptime, global::System.Web.IHttpHandler {
        private static bool @__initialized;
        /// <summary>
        /// Dependency list shared by every instance; FrameworkInitialize adds it to each page after
        /// the control tree is built.
        /// </summary>
        private static object @__fileDependencies;
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public assetuptime_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/AssetUptime.aspx";
            if ((global::ASP.assetuptime_aspx.@__initialized == false)) {
                // Two entries, the markup file and its code-behind, are wrapped and stored for all
                // later requests.
                dependencies = new string[2];
                dependencies[0] = "~/AssetUptime.aspx";
                dependencies[1] = "~/AssetUptime.aspx.cs";
                global::ASP.assetuptime_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.assetuptime_aspx.@__initialized = true;
            }
        }
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(global::ASP.assetuptime_aspx @__ctrl) {

#line 1 "..\..\AssetUptime.aspx"
            @__ctrl.ResponseEncoding = "utf-8";
            
#line default
#line hidden

#line 1 "..\..\AssetUptime.aspx"
            // With view state off, no hidden state field carries data between requests, so each
            // render depends only on query values and the base-class fields.
            @__ctrl.EnableViewState = false;
            
#line default
#line hidden

#line 2 "..\..\AssetUptime.aspx"
            @__ctrl.EnableEventValidation = false;
            
#line default
#line hidden
            // Output later formats dates with "ddd", "MMM" and "MMMM yyyy" in the current culture,
            // which InitializeCulture is run here to settle before rendering.
            this.InitializeCulture();
            // Setting a render delegate means the page's output comes from @__Render__control1
            // instead of rendering child controls.
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        /// <summary>
        /// Writes the whole calendar in one pass. It picks a pixel scale from minutesPerPixel, then
        /// for each day row emits a date label, coloured segments per column, hourly divider lines
        /// and that day's on-time. It then writes a totals block whose wording differs between week
        /// and month mode. date1, date2, day1, day2 and consecutive carry over from column to
        /// column and from row to row, so a segment's tooltip data reflects the most recent
        /// DsDateList match.
        /// </summary>
        private void @__Render__control1(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {

#line 176 "..\..\AssetUptime.aspx"

// Only the exact value "week" selects the seven-row week layout; any other action, or none,
// selects month layout, which parses the month query value as an integer.
bool isWeek = Request["action"] == "week"; // interval 7 instead of month interval


#line default
#line hidden

#line 178 "..\..\AssetUptime.aspx"
              
            // Emitted before the data check, so this hidden marker appears even when the no-data
            // message follows. It needs week mode, all seven DsMinutesOn entries zero, a first
            // DsUptimeData cell of -1 and daysbefore set.
            if (isWeek && DsMinutesOn[0] == 0 && DsMinutesOn[1] == 0 && DsMinutesOn[2] == 0 && DsMinutesOn[3] == 0 && DsMinutesOn[4] == 0 && DsMinutesOn[5] == 0 && DsMinutesOn[6] == 0 && DsUptimeData[0, 0] == -1 && daysbefore)
            {

#line default
#line hidden
            @__w.Write("\r\n            <input type=\"hidden\" id=\"showdaysbefore\" value=\"1\"/>\r\n        ");

#line 183 "..\..\AssetUptime.aspx"
 
            }

            // stop if there's no data
            if (DsDateList.Count > 0)
            {
                // date1 and day1 start as "?" until a column matches a DsDateList key; date2 and
                // day2 start from the first DsDateList entry.
                string date1 = "?";
                string date2;
                string day1;
                string day2;

                date2 = DsDateList[0].Value.ToString("HH:mm");
                day1 = "?";
                day2 = DsDateList[0].Value.Day.ToString(CultureInfo.InvariantCulture);

                int assetOnTotalWidth = 0;
                int width = 0;
                // Total pixel width for the chosen scale, e.g. minutesPerPixel 2 gives 895; a
                // value outside 1 to 5 leaves width at 0.
                switch (minutesPerPixel)
                {
                    case 1:
                        width = 1630;
                        break;
                    case 2:
                        width = 895;
                        break;
                    case 3:
                        width = 645;
                        break;
                    case 4:
                        width = 530;
                        break;
                    case 5:
                        width = 455;
                        break;
                }

                int startpos = 0;
                // Left offset of the summary figures. For every scale the week value is 21 px
                // larger than the month value, matching the 100 versus 79 offset the hour dividers
                // use below.
                switch (minutesPerPixel)
                {
                    case 1:
                        startpos = isWeek == false ? 1529 : 1550;
                        break;
                    case 2:
                        startpos = isWeek == false ? 809 : 830;
                        break;
                    case 3:
                        startpos = isWeek == false ? 569 : 590;
                        break;
                    case 4:
                        startpos = isWeek == false ? 449 : 470;
                        break;
                    case 5:
                        startpos = isWeek == false ? 377 : 398;
                        break;
                }

                if (isWeek == false)
                { 
                     
            @__w.Write("\r\n            <div id=\"uptimeWeekData\">\r\n                     \r\n                <p id=\"calendarYear\">");

#line 244 "..\..\AssetUptime.aspx"
                 // The heading takes its year from the first DsDateList entry and its month from
                 // the query. A non-numeric month, or one outside 1 to 12, makes int.Parse or the
                 // DateTime constructor throw.
                 @__w.Write(HttpUtility.HtmlEncode(new DateTime(int.Parse(DsDateList[0].Value.ToString("yyyy")), int.Parse(Request["month"]), 1, 0, 0, 0).ToString("MMMM yyyy")));
                
#line default
#line hidden
            @__w.Write("</p>\r\n\r\n                <img class=\"loadingGif\" style=\"position: absolute; top: -11px; left: 20px; padding: 2px 6px;\" id=\"calendarWeekLoader\" src=\"");

#line 246 "..\..\AssetUptime.aspx"
                                                                                                                                                                                                                 // The value from LS.General.PathPrefix() is written
                                                                                                                                                                                                                 // unencoded in front of each image path on this
                                                                                                                                                                                                                 // page.
                                                                                                                                                                                                                 @__w.Write(LS.General.PathPrefix());
                
#line default
#line hidden
            @__w.Write("images/loading.gif\"/>\r\n\r\n                <div id=\"calendarWeekBrowse\">                     \r\n                    ");

#line 248 "..\..\AssetUptime.aspx"
                        // The previous-month button appears only when daysbefore is set or the
                        // first uptime cell is not -1; the next-month button is always written.
                        if (daysbefore || DsUptimeData[0, 0] != -1)
                        {
                        
#line default
#line hidden
            @__w.Write("\r\n                        <a href=\"#\" id=\"previousMonth\" class=\"btn\" style=\"position: absolute; top: -7px; left: 2px; padding: 2px 6px; color: #0084B4;\" title=\"Previous month\"><img width=\"12\" height=\"12\" align=\"middle\" src=\"");

#line 249 "..\..\AssetUptime.aspx"
                                                                                                                                                                                                                                                                                                                                                   @__w.Write(LS.General.PathPrefix());
                        
#line default
#line hidden
            @__w.Write("css\\images\\back_enabled.png\"></a>\r\n                    ");

#line 250 "..\..\AssetUptime.aspx"
                        }
                    
#line default
#line hidden
            @__w.Write(" \r\n                    <a href=\"#\" id=\"nextMonth\" class=\"btn\" style=\"position: absolute; top: -7px; left: 58px; padding: 2px 6px; color: #0084B4;\" title=\"Next month\"><img width=\"12\" height=\"12\" align=\"middle\" src=\"");

#line 251 "..\..\AssetUptime.aspx"
                                                                                                                                                                                                                                                     @__w.Write(LS.General.PathPrefix());
                    
#line default
#line hidden
            @__w.Write("css\\images\\forward_enabled.png\"></a>\r\n                </div>  \r\n                        \r\n                <ul id=\"calendarWeekHours\" style=\"width: ");
 @__w.Write(HttpUtility.HtmlEncode(width));
            @__w.Write("\">         \r\n                    <li style=\"width: ");
 // Each label spans two hours, 120 / minutesPerPixel px, adjusted by a few pixels per label. With
 // minutesPerPixel 2 the eleven widths are 59, 60, 60, 58, 60, 59, 60, 59, 61, 60 and 65.
 @__w.Write(HttpUtility.HtmlEncode((120 / minutesPerPixel - 1)));
            @__w.Write("px\"><p>2<sup>00</sup></p></li>\r\n                        <li style=\"width: ");
 @__w.Write(HttpUtility.HtmlEncode((120 / minutesPerPixel)));
            @__w.Write("px\"><p>4<sup>00</sup></p></li>\r\n                        <li style=\"width: ");
 @__w.Write(HttpUtility.HtmlEncode((120 / minutesPerPixel)));
            @__w.Write("px\"><p>6<sup>00</sup></p></li>\r\n                        <li style=\"width: ");
 @__w.Write(HttpUtility.HtmlEncode((120 / minutesPerPixel - 2)));
            @__w.Write("px\"><p>8<sup>00</sup></p></li>\r\n                        <li style=\"width: ");
 @__w.Write(HttpUtility.HtmlEncode((120 / minutesPerPixel)));
            @__w.Write("px\"><p>10<sup>00</sup></p></li>\r\n                        <li style=\"width: ");
 @__w.Write(HttpUtility.HtmlEncode((120 / minutesPerPixel - 1)));
            @__w.Write("px\"><p>12<sup>00</sup></p></li>\r\n                        <li style=\"width: ");
 @__w.Write(HttpUtility.HtmlEncode((120 / minutesPerPixel)));
            @__w.Write("px\"><p>14<sup>00</sup></p></li>\r\n                        <li style=\"width: ");
 @__w.Write(HttpUtility.HtmlEncode((120 / minutesPerPixel - 1)));
            @__w.Write("px\"><p>16<sup>00</sup></p></li>\r\n                        <li style=\"width: ");
 @__w.Write(HttpUtility.HtmlEncode((120 / minutesPerPixel + 1)));
            @__w.Write("px\"><p>18<sup>00</sup></p></li>\r\n                        <li style=\"width: ");
 @__w.Write(HttpUtility.HtmlEncode((120 / minutesPerPixel)));
            @__w.Write("px\"><p>20<sup>00</sup></p></li>\r\n                        <li style=\"width: ");
 @__w.Write(HttpUtility.HtmlEncode((120 / minutesPerPixel + 5)));
            @__w.Write("px\"><p>22<sup>00</sup></p></li>\r\n                        <li><p style=\"padding: 4px; margin-top: -4px;\">Asset on</p></li>\r\n                </ul>\r\n        \r\n                <div id=\"calendarWeekLoadingData\">\r\n        ");

#line 265 "..\..\AssetUptime.aspx"
                }

                // Counts grey segments in a row. Any coloured state resets it to 0. It is declared
                // outside the row loop, so a grey run continues into the next day; once it reaches
                // 2, tooltip times are written as "?".
                int consecutive = 0;
                DateTime indate;
                // Reference date for the period. Month mode uses the 1st of the requested month in
                // the current year. Week mode takes the StartOfWeek date for now and Monday, minus
                // weeksback × 7 days, e.g. weeksback 2 moves back 14 days.
                if (!isWeek)
                    indate = new DateTime(DateTime.Now.Year, int.Parse(Request["month"]), 1, 0, 0, 0);
                else
                    indate = LS.General.StartOfWeek(DateTime.Now, DayOfWeek.Monday).Add(new TimeSpan(0, 0, 0, 0)).Subtract(new TimeSpan((Request["weeksback"] != null ? int.Parse(Request["weeksback"]) : 0) * 7, 0, 0, 0));

                DateTime date = indate;

                // When the first recorded change is not on the reference day, date2 starts unknown
                // until a later row reaches that change's day.
                if (date.Day != DsDateList[0].Value.Day)
                    date2 = "?";

                // Seven rows in week mode, otherwise one row per first-dimension entry of
                // DsUptimeData.
                for (int x = 0; x < (isWeek ? 7 : DsUptimeData.GetLength(0)); x++)
                {
                    // Per-row state. div becomes 1 once a matched entry's next change is on
                    // another day and stays 1 for the rest of the row. divwidth counts the columns
                    // of the open segment. dividercheck stays true until the first segment
                    // boundary after column 0.
                    int div = 0;
                    int divwidth = 1;
                    bool dividercheck = true;
                    int weeksback = 0;
                    // weeksback here is read from the year query value. Month rows subtract it
                    // from the current year, and a missing or non-numeric value leaves 0.
                    try { int.TryParse(Request["year"], out weeksback); } catch { }

        
            @__w.Write("             \r\n        <ul id=\"");

#line 286 "..\..\AssetUptime.aspx"
 // Week mode writes the id calendarGradientMap for day rows and month mode writes
 // calendarWeekGradientMap; the summary blocks below use the same pairing.
 @__w.Write(HttpUtility.HtmlEncode(isWeek ? "calendarGradientMap" : "calendarWeekGradientMap"));
            @__w.Write("\" style=\"width: ");

#line 286 "..\..\AssetUptime.aspx"
                                                                                                 @__w.Write(HttpUtility.HtmlEncode(width));
            @__w.Write("px; height: ");

#line 286 "..\..\AssetUptime.aspx"
                                                                                                                              @__w.Write(HttpUtility.HtmlEncode(heightCalendarrows));
            @__w.Write("px\">\r\n            ");

#line 287 "..\..\AssetUptime.aspx"

                    // Date of this row. In month mode it is day x + 1 of the requested month, so
                    // the row count must not exceed that month's days or the constructor throws.
                    // In week mode it is the reference Monday plus x days.
                    DateTime day1month;
                    if (!isWeek)
                        day1month = new DateTime(DateTime.Now.Year - weeksback, int.Parse(Request["month"]), x + 1, 0, 0, 0);
                    else
                        day1month = LS.General.StartOfWeek(DateTime.Now, DayOfWeek.Monday).Add(new TimeSpan(x, 0, 0, 0)).Subtract(new TimeSpan((Request["weeksback"] != null ? int.Parse(Request["weeksback"]) : 0) * 7, 0, 0, 0));


                    // Fills date2 once the rows pass the reference day and reach the first
                    // change's day. For a reference day 1 and first change on day 3, rows for days
                    // 1 and 2 keep "?" and row 3 sets it.
                    if (date2 == "?" && day1month.Day > date.Day && day1month.Day >= DsDateList[0].Value.Day)
                        date2 = DsDateList[0].Value.ToString("HH:mm");
        
            @__w.Write("\r\n            <li>\r\n                <div>\r\n                    <p style=\"padding-top: ");

#line 299 "..\..\AssetUptime.aspx"
 // Vertical padding of the weekday label is a quarter of the row height minus 3, e.g. a height of
 // 20 gives 2 px.
 @__w.Write(HttpUtility.HtmlEncode((heightCalendarrows / 4 - 3)));
            @__w.Write("px; width: 20px; float: left;\">");

#line 299 "..\..\AssetUptime.aspx"
                                                                        @__w.Write(HttpUtility.HtmlEncode(day1month.ToString("ddd")));
            @__w.Write(",</p> \r\n                    <p style=\"width: 10px; float: left; padding-top: 2px;\">");

#line 300 "..\..\AssetUptime.aspx"
                                                                     @__w.Write(HttpUtility.HtmlEncode(day1month.ToString("dd")));
            @__w.Write("</p> \r\n                    ");

#line 301 "..\..\AssetUptime.aspx"
                        if (isWeek)
                        {
                        
#line default
#line hidden
            @__w.Write("\r\n                        <p style=\"width: 15px; float: left;\">");

#line 303 "..\..\AssetUptime.aspx"
                                                                        @__w.Write(HttpUtility.HtmlEncode(day1month.ToString("MMM")));
            @__w.Write("</p> \r\n                        <p style=\"width: 15px; float: left;\">");

#line 304 "..\..\AssetUptime.aspx"
                                                                        @__w.Write(HttpUtility.HtmlEncode(day1month.ToString("yyyy")));
            @__w.Write("</p>\r\n                    ");

#line 305 "..\..\AssetUptime.aspx"
                        }
                    
#line default
#line hidden
            @__w.Write("\r\n                </div>\r\n            </li>\r\n        ");

#line 309 "..\..\AssetUptime.aspx"


                    // Image name of the currently open segment; it is written when that segment is
                    // closed at the next boundary or at the last column.
                    string gradient = "";
                    bool found = false;

                    // One column per minutesPerPixel minutes of the day, e.g. 720 columns at 2
                    // minutes per pixel.
                    for (int y = 0; y < 1440 / minutesPerPixel; y++) // loop through available columns
                    {
                        found = false;
                        for (int i = 0; i < DsDateList.Count; i++)
                        {
                            // The lookup key is the row index followed by the column index as
                            // text, e.g. x = 3 and y = 15 give "315". The list is scanned from the
                            // start for every column.
                            if (DsDateList[i].Key == (x + y.ToString(CultureInfo.InvariantCulture)))
                            {
                                found = true;
                                date1 = DsDateList[i].Value.ToString("HH:mm");
                                day1 = DsDateList[i].Value.Day.ToString(CultureInfo.InvariantCulture);
                                // The last entry has no following change, so the end time and day
                                // are unknown.
                                if (i == DsDateList.Count - 1)
                                {
                                    date2 = "?";
                                    day2 = "?";
                                    break;
                                }
                                date2 = DsDateList[i + 1].Value.ToString("HH:mm");
                                day2 = DsDateList[i + 1].Value.Day.ToString(CultureInfo.InvariantCulture);

                                // The next change on the same day leaves div as it is; a change on
                                // a later day sets div, which is written as data-otherday.
                                if (DsDateList[i].Value.Day == DsDateList[i + 1].Value.Day)
                                    break;
                                div = 1;
                                break;
                            }
                        }

                        if (found == false)
                        {
                            // Past the day of the last recorded change, no end time applies, so
                            // date2 is cleared for unmatched columns.
                            if (day1month.Day > DsDateList[DsDateList.Count - 1].Value.Day)
                                date2 = "?";
                        }

                        // A segment starts at column 0 and at every column with a matching change;
                        // all other columns only widen the open segment through divwidth.
                        if (found || y == 0)
                        {
                            if (y != 0)
                            {
                                // force new color div, so if there is a time separator between colors, a new div is formed
                                dividercheck = false;
            @__w.Write(" \r\n                        <img class=\"calendarColor\" width=\"");

#line 347 "..\..\AssetUptime.aspx"
                                             @__w.Write(HttpUtility.HtmlEncode(divwidth));
            @__w.Write("\" height=\"");

#line 347 "..\..\AssetUptime.aspx"
                                                                             @__w.Write(HttpUtility.HtmlEncode(heightCalendarrows));
            @__w.Write("\" style=\"float: left;\" src=\"");

#line 347 "..\..\AssetUptime.aspx"
                                                                                                   @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/");

#line 347 "..\..\AssetUptime.aspx"
                                                                                                                        @__w.Write(HttpUtility.HtmlEncode(gradient));
            @__w.Write("\"/></li> \r\n                    ");

#line 348 "..\..\AssetUptime.aspx"
                            }

                            divwidth = 1;
                            // If the first change's invariant text equals that of the StartOfWeek
                            // date for now, every segment is grey and extends the grey run;
                            // otherwise the colour follows the column's state.
                            string test = DsDateList[0].Value.ToString(CultureInfo.InvariantCulture);
                            if (test == LS.General.StartOfWeek(DateTime.Now, DayOfWeek.Monday).ToString(CultureInfo.InvariantCulture))
                            {
                                gradient = LS.User.Current().DarkMode ? "grey_gradient_dark.png" : "grey_gradient.png";
                                consecutive++;
                            }
                            else
                            {                                
                                // States 1 and 4 give green, 2 blue, 3 pink and 5 red, each
                                // resetting the grey run; any other value, such as -1, gives grey,
                                // dark or light by the current user's DarkMode.
                                switch (DsUptimeData[x, y])
                                {
                                    case 1:
                                        gradient = "green_gradient.png";
                                        consecutive = 0;                                        
                                        break;
                                    case 2:
                                        gradient = "blue_gradient.png";
                                        consecutive = 0;
                                        break;
                                    case 3:
                                        gradient = "pink_gradient.png";
                                        consecutive = 0;
                                        break;
                                    case 4:
                                        gradient = "green_gradient.png";
                                        consecutive = 0;
                                        break;
                                    case 5:
                                        gradient = "red_gradient.png";
                                        consecutive = 0;
                                        break;
                                    default:
                                        gradient = LS.User.Current().DarkMode ? "grey_gradient_dark.png" : "grey_gradient.png";
                                        consecutive++;
                                        break;
                                }
                            }

        
            @__w.Write("\r\n                    <li data-stat=\"");

#line 396 "..\..\AssetUptime.aspx"
                                    @__w.Write(HttpUtility.HtmlEncode(DsUptimeData[x, y]));
            @__w.Write("\" data-date1=\"");

#line 396 "..\..\AssetUptime.aspx"
                                                                  // date1 is shown only after the first boundary in
                                                                  // the row and while fewer than two grey segments
                                                                  // have run; date2 is shown under the run condition
                                                                  // alone.
                                                                  @__w.Write(HttpUtility.HtmlEncode(consecutive < 2 && !dividercheck ? date1 : "?"));
            @__w.Write("\" data-date2=\"");

#line 396 "..\..\AssetUptime.aspx"
                                                                                                                 @__w.Write(HttpUtility.HtmlEncode(consecutive < 2 ? date2 : "?"));
            @__w.Write("\" data-day1=\"");

#line 396 "..\..\AssetUptime.aspx"
                                                                                                                                                 @__w.Write(HttpUtility.HtmlEncode(day1));
            @__w.Write("\" data-day2=\"");

#line 396 "..\..\AssetUptime.aspx"
                                                                                                                                                                        @__w.Write(HttpUtility.HtmlEncode(day2));
            @__w.Write("\" data-otherday=\"");

#line 396 "..\..\AssetUptime.aspx"
                                                                                                                                                                                                        @__w.Write(HttpUtility.HtmlEncode(div));
            @__w.Write("\">                          \r\n                ");

#line 397 "..\..\AssetUptime.aspx"
                        }
                        else
                        {
                            // Columns without a change just widen the open segment by one pixel.
                            divwidth++;
                        }

                        // The last column closes the row's open segment.
                        if (y == (1440 / minutesPerPixel) - 1)
                        {                            
                            if (date2 == "?")
                            {
                                // Only the current period, where week mode has weeksback absent or
                                // 0 and month mode has the current month, gets a split final
                                // segment when the end time is unknown.
                                if (isWeek ? (Request["weeksback"] == null || int.Parse(Request["weeksback"]) == 0) : (Request["month"] == null || int.Parse(Request["month"]) == DateTime.Now.Month))
                                {
        
            // The split closes the open item with a 1-pixel image, then opens an item with date2
            // "?" and days 0 whose image is divwidth - 1 wide. For divwidth 5 that is 1 + 4 = 5
            // pixels, the same total as the normal close.
            @__w.Write("\r\n                        <img class=\"calendarColor\" width=\"1\" height=\"");

#line 418 "..\..\AssetUptime.aspx"
                                                                             @__w.Write(HttpUtility.HtmlEncode(heightCalendarrows));
            @__w.Write("\" style=\"float: left;\" src=\"");

#line 418 "..\..\AssetUptime.aspx"
                                                                                                   @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/");

#line 418 "..\..\AssetUptime.aspx"
                                                                                                                        @__w.Write(HttpUtility.HtmlEncode(gradient));
            @__w.Write("\"/></li>\r\n                        <li data-stat=\"");

#line 419 "..\..\AssetUptime.aspx"
                                        @__w.Write(HttpUtility.HtmlEncode(DsUptimeData[x, y]));
            @__w.Write("\" data-date1=\"");

#line 419 "..\..\AssetUptime.aspx"
                                                                      @__w.Write(HttpUtility.HtmlEncode(consecutive < 2 ? date1 : "?"));
            @__w.Write("\" data-date2=\"?\" data-day1=\"0\" data-day2=\"0\" data-otherday=\"");

#line 419 "..\..\AssetUptime.aspx"
                                                                                                                                                           @__w.Write(HttpUtility.HtmlEncode(div));
            @__w.Write("\">\r\n                            <img class=\"calendarColor\" width=\"");

#line 420 "..\..\AssetUptime.aspx"
                                                 @__w.Write(HttpUtility.HtmlEncode(divwidth - 1));
            @__w.Write("\" height=\"");

#line 420 "..\..\AssetUptime.aspx"
                                                                                @__w.Write(HttpUtility.HtmlEncode(heightCalendarrows));
            @__w.Write("\" style=\"float: left;\" src=\"");

#line 420 "..\..\AssetUptime.aspx"
                                                                                                      @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/");

#line 420 "..\..\AssetUptime.aspx"
                                                                                                                           @__w.Write(HttpUtility.HtmlEncode(gradient));
            @__w.Write("\"/>\r\n                        </li>\r\n                    ");

#line 422 "..\..\AssetUptime.aspx"
                                // Skips the normal close below; on the last column this also ends
                                // the column loop.
                                continue;
                                }
                            }
                                
            // Normal close of the final segment at its full width.
            @__w.Write("\r\n                        <img class=\"calendarColor\" width=\"");

#line 426 "..\..\AssetUptime.aspx"
                                             @__w.Write(HttpUtility.HtmlEncode(divwidth));
            @__w.Write("\" height=\"");

#line 426 "..\..\AssetUptime.aspx"
                                                                             @__w.Write(HttpUtility.HtmlEncode(heightCalendarrows));
            @__w.Write("\" style=\"float: left;\" src=\"");

#line 426 "..\..\AssetUptime.aspx"
                                                                                                   @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/");

#line 426 "..\..\AssetUptime.aspx"
                                                                                                                        @__w.Write(HttpUtility.HtmlEncode(gradient));
            @__w.Write("\"/></li>");

#line 426 "..\..\AssetUptime.aspx"

                        }
                    }

                    // Draws a vertical line every hour, 60 / minutesPerPixel pixels apart, from 0
                    // up to 1440 / minutesPerPixel inclusive. For each scale from 1 to 5 that is
                    // 25 lines, shifted by 100 px in week mode or 79 px in month mode.
                    for (int divider = 0; divider < ((1440 / minutesPerPixel) + 1); divider += 60 / minutesPerPixel)
                    { 
        @__w.Write("\r\n            <li style = \"position: absolute; left: ");

#line 433 "..\..\AssetUptime.aspx"
                                                     @__w.Write(HttpUtility.HtmlEncode((divider + (isWeek ? 100 : 79))));
            @__w.Write("px;\"  class=\"calendarBlackline\"><img height=\"");

#line 433 "..\..\AssetUptime.aspx"
                                                                                                                      @__w.Write(HttpUtility.HtmlEncode(heightCalendarrows));
            @__w.Write("\" width=\"1\" src=\"");

#line 433 "..\..\AssetUptime.aspx"
                                                                                                            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/grey_line.png\"/></li>\r\n        ");

#line 434 "..\..\AssetUptime.aspx"
                    }

                    // Row on-times are summed into the period total used by the summary block.
                    assetOnTotalWidth = assetOnTotalWidth + DsMinutesOn[x];

                    // A DateTime cannot hold hour 24, so 1440 to 1499 minutes are written as the
                    // literal 24:00. Smaller values are split into hours and minutes, e.g. 605
                    // gives 10:05.
                    if (Math.Floor((double)DsMinutesOn[x] / 60) == 24)
                    {
        
            @__w.Write("\r\n                <li class=\"assetOn\">24:00</li>\r\n            ");

#line 440 "..\..\AssetUptime.aspx"
                    }
                    else
                    {
                        DateTime assetdate = new DateTime(2000, 1, 1, (int)Math.Floor((double)DsMinutesOn[x] / 60), (int)Math.Round((double)DsMinutesOn[x] % 60), 0);
        
            @__w.Write("\r\n        <li class=\"assetOn\">");

#line 443 "..\..\AssetUptime.aspx"
                                    @__w.Write(HttpUtility.HtmlEncode(assetdate.ToString("HH:mm")));
            @__w.Write("</li>\r\n        ");

#line 444 "..\..\AssetUptime.aspx"
                    }
        
            @__w.Write("\r\n        </ul>\r\n    ");

#line 446 "..\..\AssetUptime.aspx"
                } 

#line 451 "..\..\AssetUptime.aspx"
 // Week summary has three rows: total on-time, daily average over 7 days, and average over
 // weekdays.
 if (isWeek == true)
            { 
                
            @__w.Write("                 \r\n        <ul id=\"calendarGradientMap\" style=\"width: ");

#line 453 "..\..\AssetUptime.aspx"
                                                 @__w.Write(HttpUtility.HtmlEncode(width));
            @__w.Write("px; position: relative;\">\r\n            <li><div style=\"padding-left: 10px;\">Asset on total</div></li>\r\n            ");

#line 455 "..\..\AssetUptime.aspx"

                // Splits the total minutes into days, hours and minutes, e.g. 3000 gives 2d 2h 0m,
                // because 2 days are 2880 and the remaining 120 are 2 hours.
                int days = (int)Math.Floor((double)assetOnTotalWidth / 60 / 24);
                int hours = (int)Math.Floor((double)(assetOnTotalWidth - (days * 60 * 24)) / 60);
                int minutes = (int)Math.Floor((double)assetOnTotalWidth - (days * 60 * 24) - (hours * 60));
            
            @__w.Write("\r\n            <li style=\"position: absolute; left: ");

#line 458 "..\..\AssetUptime.aspx"
                                             @__w.Write(HttpUtility.HtmlEncode(startpos));
            @__w.Write("px; top: ");

#line 458 "..\..\AssetUptime.aspx"
                                                                    @__w.Write(HttpUtility.HtmlEncode((heightCalendarrows / 10)));
            @__w.Write("px; font-size: 9px;\">");

#line 458 "..\..\AssetUptime.aspx"
                                                                                                              @__w.Write(HttpUtility.HtmlEncode(days));
            @__w.Write("d ");

#line 458 "..\..\AssetUptime.aspx"
                                                                                                                           @__w.Write(HttpUtility.HtmlEncode(hours));
            @__w.Write("h ");

#line 458 "..\..\AssetUptime.aspx"
                                                                                                                                            @__w.Write(HttpUtility.HtmlEncode(minutes));
            @__w.Write("m</li>\r\n        </ul>\r\n        <ul id=\"calendarGradientMap\" style=\"width: ");

#line 460 "..\..\AssetUptime.aspx"
                                                     @__w.Write(HttpUtility.HtmlEncode(width));
            @__w.Write("px; position: relative; border-top: none;\">\r\n            <li><div style=\"padding-left: 10px;padding-bottom: 2px; width: 120px;\">Daily average on this week</div></li>\r\n            ");

#line 462 "..\..\AssetUptime.aspx"

                // Daily average over seven days. For 3000 minutes, 3000 / 7 / 60 floors to 7
                // hours, and the integer 3000 / 7 = 428 minus 420 leaves 8, written as 07:08.
                hours = (int)Math.Floor((double)assetOnTotalWidth / 7 / 60);
                minutes = (int)Math.Floor((double)((assetOnTotalWidth) / 7) - (hours * 60));
            
            @__w.Write("\r\n            <li style=\"position: absolute; left: ");

#line 465 "..\..\AssetUptime.aspx"
                                             @__w.Write(HttpUtility.HtmlEncode(startpos));
            @__w.Write("px; top: ");

#line 465 "..\..\AssetUptime.aspx"
                                                                    @__w.Write(HttpUtility.HtmlEncode((heightCalendarrows / 10)));
            @__w.Write("px; font-size: 9px;\">");

#line 465 "..\..\AssetUptime.aspx"
                                                                                                              // Values below 10 get a leading zero so the average
                                                                                                              // reads as two-digit hours and minutes.
                                                                                                              @__w.Write(HttpUtility.HtmlEncode(hours < 10 ? "0" + hours : hours.ToString(CultureInfo.InvariantCulture)));
            @__w.Write(":");

#line 465 "..\..\AssetUptime.aspx"
                                                                                                                                                        @__w.Write(HttpUtility.HtmlEncode(minutes < 10 ?  "0" + minutes : minutes.ToString(CultureInfo.InvariantCulture)));
            @__w.Write("</li>\r\n        </ul>\r\n        <ul id=\"calendarGradientMap\" class=\"last-child\" style=\"width: ");

#line 467 "..\..\AssetUptime.aspx"
                                                                  @__w.Write(HttpUtility.HtmlEncode(width));
            @__w.Write("px; position: relative; border-top: none;\">\r\n            <li><div style=\"padding-left: 10px; padding-bottom: 2px; width: 170px;\">Daily average weekdays on this week</div></li>\r\n            ");

#line 469 "..\..\AssetUptime.aspx"

                // Average on-time per weekday, from weekdaysontotal divided by weekdays, split
                // into hours and remaining minutes; data-wd exposes the weekdays count.
                hours = (int)Math.Floor(weekdaysontotal / weekdays / 60d);
                minutes = (int)Math.Floor((weekdaysontotal / weekdays) - (double)(hours * 60));
            
            @__w.Write("\r\n            <li data-wd=\"");

#line 471 "..\..\AssetUptime.aspx"
                           @__w.Write(HttpUtility.HtmlEncode(weekdays));
            @__w.Write("\" style=\"position: absolute; left: ");

#line 471 "..\..\AssetUptime.aspx"
                                                                             @__w.Write(HttpUtility.HtmlEncode(startpos));
            @__w.Write("px; top: ");

#line 471 "..\..\AssetUptime.aspx"
                                                                                                                    @__w.Write(HttpUtility.HtmlEncode((heightCalendarrows / 10)));
            @__w.Write("px; font-size: 9px;\">");

#line 471 "..\..\AssetUptime.aspx"
                                                                                                                                                              @__w.Write(HttpUtility.HtmlEncode(hours < 10 ?  "0" + hours : hours.ToString(CultureInfo.InvariantCulture)));
            @__w.Write(":");

#line 471 "..\..\AssetUptime.aspx"
                                                                                                                                                                                           @__w.Write(HttpUtility.HtmlEncode(minutes < 10 ?  "0" + minutes : minutes.ToString(CultureInfo.InvariantCulture)));
            @__w.Write("</li>\r\n        </ul>\r\n        ");

#line 473 "..\..\AssetUptime.aspx"
             }
            else
            {
                // A weekdays count of 0 becomes 1, so the month weekday average below divides by
                // at least 1.
                weekdays = weekdays == 0 ? 1 : weekdays;
        
            @__w.Write("\r\n                    <ul id=\"calendarWeekGradientMap\" style=\"position: relative; width: ");

#line 476 "..\..\AssetUptime.aspx"
                                                                     @__w.Write(HttpUtility.HtmlEncode(width));
            @__w.Write("px; padding-top: 2px; padding-bottom: 2px;\">\r\n                        <li><div style=\"padding-left: 10px;\">Asset on total</div></li>\r\n                        ");

#line 478 "..\..\AssetUptime.aspx"

                            // Same day, hour and minute split of the total as in week mode.
                            int days = (int)Math.Floor((double)assetOnTotalWidth / 60 / 24);
                            int hours = (int)Math.Floor((double)(assetOnTotalWidth - (days * 60 * 24)) / 60);
                            int minutes = (int)Math.Floor((double)assetOnTotalWidth - (days * 60 * 24) - (hours * 60));
                        
            @__w.Write("\r\n                        <li style=\"position: absolute; left: ");

#line 481 "..\..\AssetUptime.aspx"
                                                         @__w.Write(HttpUtility.HtmlEncode(startpos));
            @__w.Write("px; top: ");

#line 481 "..\..\AssetUptime.aspx"
                                                                                @__w.Write(HttpUtility.HtmlEncode((heightCalendarrows / 10)));
            @__w.Write("px; font-size: 9px;\">");

#line 481 "..\..\AssetUptime.aspx"
                                                                                                          @__w.Write(HttpUtility.HtmlEncode(days));
            @__w.Write("d ");

#line 481 "..\..\AssetUptime.aspx"
                                                                                                                       @__w.Write(HttpUtility.HtmlEncode(hours));
            @__w.Write("h ");

#line 481 "..\..\AssetUptime.aspx"
                                                                                                                                        @__w.Write(HttpUtility.HtmlEncode(minutes));
            @__w.Write("m</li>\r\n                    </ul>\r\n                    <ul id=\"calendarWeekGradientMap\" style=\"position: relative; border-top: none; width: ");

#line 483 "..\..\AssetUptime.aspx"
                                                                                   @__w.Write(HttpUtility.HtmlEncode(width));
            @__w.Write("px; padding-top: 2px; padding-bottom: 2px;\">\r\n                        <li><div style=\"padding-left: 10px; width: 120px;\">Daily average on this month</div></li>\r\n                        ");

#line 485 "..\..\AssetUptime.aspx"

                            // Month daily average divides by the row count, e.g. 9300 minutes over
                            // 31 rows is 300 per day, written as 05:00.
                            hours = (int)Math.Floor((double)assetOnTotalWidth / DsUptimeData.GetLength(0) / 60);
                            minutes = (int)Math.Floor((double)((assetOnTotalWidth) / DsUptimeData.GetLength(0)) - (hours * 60));
                        
            @__w.Write("\r\n                        <li style=\"position: absolute; left: ");

#line 488 "..\..\AssetUptime.aspx"
                                                         @__w.Write(HttpUtility.HtmlEncode(startpos));
            @__w.Write("px; top: ");

#line 488 "..\..\AssetUptime.aspx"
                                                                                @__w.Write(HttpUtility.HtmlEncode((heightCalendarrows / 10)));
            @__w.Write("px; font-size: 9px;\">");

#line 488 "..\..\AssetUptime.aspx"
                                                                                                          @__w.Write(HttpUtility.HtmlEncode(hours < 10 ?  "0" + hours : hours.ToString(CultureInfo.InvariantCulture)));
            @__w.Write(":");

#line 488 "..\..\AssetUptime.aspx"
                                                                                                                                       @__w.Write(HttpUtility.HtmlEncode(minutes < 10 ?  "0" + minutes : minutes.ToString(CultureInfo.InvariantCulture)));
            @__w.Write("</li>\r\n                    </ul>\r\n                    <ul id=\"calendarWeekGradientMap\" class=\"last-child\" style=\"position: relative; border-top: none; width: ");

#line 490 "..\..\AssetUptime.aspx"
                                                                                                @__w.Write(HttpUtility.HtmlEncode(width));
            @__w.Write("px; padding-top: 2px; padding-bottom: 2px;\">\r\n                        <li><div style=\"padding-left: 10px; width: 170px;\">Daily average weekdays on this month</div></li>\r\n                        ");

#line 492 "..\..\AssetUptime.aspx"

                            // Average per weekday for the month, split into hours and minutes the
                            // same way as in week mode.
                            hours = (int)Math.Floor((double)weekdaysontotal / weekdays / 60);
                            minutes = (int)Math.Floor((double)((weekdaysontotal / weekdays) - (hours * 60)));
                        
            @__w.Write("\r\n                        <li style=\"position: absolute; left: ");

#line 495 "..\..\AssetUptime.aspx"
                                                         @__w.Write(HttpUtility.HtmlEncode(startpos));
            @__w.Write("px; top: ");

#line 495 "..\..\AssetUptime.aspx"
                                                                                @__w.Write(HttpUtility.HtmlEncode((heightCalendarrows / 10)));
            @__w.Write("px; font-size: 9px;\">");

#line 495 "..\..\AssetUptime.aspx"
                                                                                                          @__w.Write(HttpUtility.HtmlEncode(hours < 10 ?  "0" + hours : hours.ToString(CultureInfo.InvariantCulture)));
            @__w.Write(":");

#line 495 "..\..\AssetUptime.aspx"
                                                                                                                                       @__w.Write(HttpUtility.HtmlEncode(minutes < 10 ?  "0" + minutes : minutes.ToString(CultureInfo.InvariantCulture)));
            @__w.Write("</li>\r\n                    </ul>\r\n        ");

#line 497 "..\..\AssetUptime.aspx"
            } 
            
            // Closes the two containers opened with the month heading, which week mode never
            // opens.
            if (isWeek == false)
            {
        
            @__w.Write("\r\n            </div>\r\n            </div>\r\n        ");

#line 503 "..\..\AssetUptime.aspx"
            }
            }
            else
            {
                // Without any DsDateList entries only a message is written; week mode returns at
                // once, so the month message is never added after it.
                if (isWeek == true)
                {
        
            @__w.Write("No data to display for this week yet. ");

#line 508 "..\..\AssetUptime.aspx"
                    return;
                }
        
            @__w.Write("\r\n             No data to display for this month yet.  \r\n        ");

#line 512 "..\..\AssetUptime.aspx"

            }
        }
        [global::System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.assetuptime_aspx.@__fileDependencies);

#line 10 "..\..\AssetUptime.aspx"
            // Turns on request validation, so later reads of Request values such as action, month,
            // weeksback and year are checked when they are accessed.
            this.Request.ValidateInput();

#line default
#line hidden
        }
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return -1228603443;
        }
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            // Request handling is left entirely to the base class.
            base.ProcessRequest(context);
        }
    }
}
