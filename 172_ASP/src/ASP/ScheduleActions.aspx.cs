/*
 * Writes the pieces of the scheduled-deployment screens, picking one per request from the action
 * value: the schedule table, the deployment configuration table, the add/edit dialog for either,
 * an asset picker, a per-server last-execution list or a confirmation message. FrameworkInitialize
 * builds five forms in a fixed order and hands all rendering to RenderPage, which dispatches on
 * action and reaches the dialog bodies through container.Controls[0] to [4]. Each piece mixes
 * server-written HTML with jQuery script that reloads the tables, opens dialogs back on this page
 * and keeps hidden inputs in step with the visible controls. Day sets are stored as bit masks in
 * which bit n, counted from 1, stands for day n, decoded by bitIntToNumbers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using LS;

namespace ASP
{
    /// <summary>
    /// Page handler that inherits its data members and the Form1 field from
    /// deployment_ScheduleActions and writes all of its output itself through RenderPage rather
    /// than through page markup.
    /// </summary>
    public class deployment_scheduleactions_aspx : global::deployment_ScheduleActions, IHttpHandler
    {
        /// <summary>
        /// Returns the 1-based positions of the set bits, lowest first. Convert.ToString(bits, 2)
        /// puts the most significant bit first, so the loop walks the text from its end and
        /// position = chars.Length - i. Example: 5 gives "101"; i = 2 yields 1 and i = 0 yields 3,
        /// so the result is [1, 3]. Zero gives "0" and an empty list. A negative value gives 32
        /// digits, so position 32 can appear.
        /// </summary>
        private List<Int32> bitIntToNumbers(Int32 bits)
        {
            char[] chars = Convert.ToString(bits, 2).ToCharArray();
            List<Int32> days = new List<int>();
            for (int i = chars.Length - 1; i >= 0; i--)
            {
                if (chars[i].CompareTo('1') == 0)
                    days.Add(chars.Length - i);
            }
            return days;
        }

        /// <summary>
        /// Turns a weekday mask into en-US short day names joined by ", ". Bit position n maps to
        /// AbbreviatedDayNames[n - 1], whose index 0 is Sunday, so bit 1 is Sun, bit 2 Mon and so
        /// on to bit 7, Sat: the same numbering the weekday picker in RenderScheduleForm writes.
        /// Example: 6 (bits 2 and 3) gives "Mon, Tue". Zero gives an empty string, which
        /// RenderSchedules tests for. A set bit above the seventh would index past the seven names
        /// and throw.
        /// </summary>
        private string WeekIntToString(Int32 bits)
        {
            // A fixed en-US culture keeps the names the same whatever culture InitializeCulture
            // sets for the page.
            string[] dayNames = new CultureInfo("en-US").DateTimeFormat.AbbreviatedDayNames;
            List<int> days = bitIntToNumbers(bits);

            List<string> dayText = new List<string>();
            foreach (int number in days)
            {
                dayText.Add(dayNames[number - 1]);
            }
            return string.Join(", ", dayText.ToArray());
        }

        /// <summary>
        /// Turns a month-day mask into English ordinals joined by ", ". Bit n means day n of the
        /// month, found by the same right-to-left scan as bitIntToNumbers, and each number gets its
        /// suffix from its units digit. Example: bits 1, 2, 3, 11 and 22 set give "1st, 2nd, 3rd,
        /// 11th, 22nd". Zero yields an empty string, which RenderSchedules skips.
        /// </summary>
        private string MonthIntToString(Int32 bits)
        {
            char[] chars = Convert.ToString(bits, 2).ToCharArray();
            ArrayList days = new ArrayList();
            for (int i = chars.Length - 1; i >= 0; i--)
            {
                if (chars[i].CompareTo('1') == 0)
                    days.Add(chars.Length - i);
            }

            ArrayList daysString = new ArrayList();
            foreach (int nr in days)
            {
                string st;
                // 11 to 13 are tested first because their last digits 1 to 3 would otherwise give
                // 11st, 12nd and 13rd.
                if (nr >= 11 && nr <= 13)
                {
                    st = "th";
                }
                else if (nr.ToString().Substring(nr.ToString().Length - 1, 1) == "1")
                {
                    st = "st";
                }
                else if (nr.ToString().Substring(nr.ToString().Length - 1, 1) == "2")
                {
                    st = "nd";
                }
                else if (nr.ToString().Substring(nr.ToString().Length - 1, 1) == "3")
                {
                    st = "rd";
                }
                else
                {
                    // Every remaining number, such as 4 to 10, 20 or 30, ends in th.
                    st = "th";
                }
                daysString.Add(nr.ToString() + st);
            }

            return string.Join(", ", daysString.ToArray());
        }

        /// <summary>
        /// Formats a tick count (100 ns units) as days, hours and minutes, dropping seconds.
        /// TimeSpan.Hours and Minutes are the parts within the day and hour, not totals, so 25
        /// hours 30 minutes give "1d, 1h, 30m". Example: 36,000,000,000 ticks is one hour and gives
        /// "0d, 1h, 0m".
        /// </summary>
        private string IntervalTicksToString(Int64 ticks)
        {
            TimeSpan t = new TimeSpan(ticks);
            double days = t.Days;
            double hours = t.Hours;
            double mins = t.Minutes;

            return days + "d, " + hours + "h, " + mins + "m";
        }

        /// <summary>
        /// Builds the whole control tree by hand. The forms are added in an order the renderers
        /// rely on: Controls[0] is the schedule form, [1] the configuration form, [2] a plain form
        /// shown above the asset picker, [3] the schedule-change confirmation and [4] the
        /// disabled-package warning. Adding, removing or reordering a form shifts these indices and
        /// makes RenderPage and the dialog renderers write the wrong form.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            ResponseEncoding = "utf-8";
            // View state is off, so nothing about the controls is carried between requests; each
            // dialog is written again from the data on every request.
            EnableViewState = false;
            // Event validation is off, so posted values are not matched against the values the
            // page rendered; the dialogs post fields whose values are filled in by script, such as
            // the hidden day and asset lists.
            EnableEventValidation = false;
            InitializeCulture();

            // The ID must stay Form1 because the schedule dialog's script reads the scheduleID
            // parameter from the action attribute of form#Form1.
            Form1 = CreateForm(RenderScheduleForm);
            Form1.ID = "Form1";
            Controls.Add(Form1);
            Controls.Add(CreateForm(RenderConfigForm));
            // This form has no render delegate, so it renders as a plain form; RenderAddAssets
            // writes it above the asset table.
            Controls.Add(CreateForm(null));
            Controls.Add(CreateForm(RenderScheduleConfirmForm));
            Controls.Add(CreateForm(RenderDisabledPackageForm));

            // From here on the page renders only through RenderPage, which decides for each
            // request which of the forms above is written, if any.
            SetRenderMethodDelegate(RenderPage);
            // ValidateInput turns on request validation, so query string, form and cookie values
            // are checked as they are read and markup-like input makes the read throw.
            Request.ValidateInput();
        }

        /// <summary>
        /// Wraps a render method in a new HtmlForm. With a delegate set, the form's inner output is
        /// whatever the delegate writes; with null the form keeps its default rendering.
        /// </summary>
        private HtmlForm CreateForm(RenderMethod render)
        {
            HtmlForm form = new HtmlForm();
            if (render != null)
            {
                form.SetRenderMethodDelegate(render);
            }
            return form;
        }

        /// <summary>
        /// Writes at most one piece chosen by the action value, which Request[] looks up in the
        /// query string, then the form, cookies and server variables. Unknown actions write
        /// nothing. The first branches compare case-sensitively; the later ones lower-case the
        /// value first, so they accept any casing such as showLastExecuted or SHOWLASTEXECUTED. The
        /// dialog actions write only on the first request, not on a postback of the same action.
        /// </summary>
        private void RenderPage(HtmlTextWriter writer, Control container)
        {
            if (Request["action"] == "loadSchedules")
            {
                RenderSchedules(writer);
            }
            else if (Request["action"] == "addSchedule" || Request["action"] == "editSchedule")
            {
                // On a postback of addSchedule or editSchedule this method writes nothing for the
                // request.
                if (!IsPostBack)
                {
                    RenderScheduleDialog(writer, container);
                }
            }
            else if (Request["action"] == "loadConfigServers")
            {
                // The script reloads #configBox from the loadConfigs action every 30000 ms, i.e.
                // every 30 seconds, so the table keeps up with changes such as new execution
                // times; the first content comes from the Server.Execute call below, not from the
                // browser.
                writer.Write(@"
    <script type=""text/javascript"">
        $(document).ready(function () {
            window.setInterval(function () {
                $(""#configBox"").load(""ScheduleActions.aspx?action=loadConfigs"");
            }, 30000);
        });
    </script>
    <div id=""configBox"">");
                // Server.Execute runs this page again with action=loadConfigs inside the current
                // request, so the configuration table produced by RenderConfigs lands between the
                // opening and closing div written around it.
                Server.Execute("ScheduleActions.aspx?action=loadConfigs");
                writer.Write(@"</div>
    ");
            }
            else if (Request["action"] == "loadConfigs")
            {
                RenderConfigs(writer);
            }
            else if (Request["action"] == "addConfig" || Request["action"] == "editConfig")
            {
                if (!IsPostBack)
                {
                    RenderConfigDialog(writer, container);
                }
            }
            else if (Request["action"].ToLower() == "showlastexecuted")
            {
                RenderLastExecuted(writer);
            }
            else if (Request["action"].ToLower() == "addassets" && !IsPostBack)
            {
                RenderAddAssets(writer, container);
            }
            else if (Request["action"].ToLower() == "confirmschedulechange" && !IsPostBack)
            {
                // The confirmation opens as a second dialog on top of the schedule dialog, so its
                // buttons sit in the second .ui-dialog-buttonset (index 1); the script relabels
                // its first two buttons Yes and No.
                writer.Write(@"
    <script type=""text/javascript"">
        $(document).ready(function () {
            $('.ui-dialog-buttonset')[1].children[0].innerText = 'Yes';
            $('.ui-dialog-buttonset')[1].children[1].innerText = 'No';
        });
    </script>
    ");
                // Controls[3] is the form bound to RenderScheduleConfirmForm, the text of the
                // confirmation.
                container.Controls[3].RenderControl(writer);
                writer.Write("\r\n");
            }
            else if (Request["action"].ToLower() == "confirmdisabledpackageselect" && !IsPostBack)
            {
                // Same relabelling for the disabled-package dialog, except that its labels sit one
                // element deeper, inside each button's first child.
                writer.Write(@"
    <script type=""text/javascript"">
        $(document).ready(function () {
            $('.ui-dialog-buttonset')[1].children[0].children[0].innerText = 'Yes';
            $('.ui-dialog-buttonset')[1].children[1].children[0].innerText = 'No';
        });
    </script>
    ");
                // Controls[4] is the form bound to RenderDisabledPackageForm.
                container.Controls[4].RenderControl(writer);
                writer.Write("\r\n");
            }
        }

        /// <summary>
        /// Writes the schedule table and its script. Each row of Schedules becomes one table row of
        /// nine cells: icon, name, hidden ScheduleID, start time, mode, an Execution summary, an
        /// Interval summary, an edit cell and a delete link. The script turns the table into an
        /// editable table, draws the edit icon in column 7 and, after a save, reloads both this
        /// table and the configuration box.
        /// </summary>
        private void RenderSchedules(HtmlTextWriter writer)
        {
            // aTargets [7] is the eighth, empty header cell, where the edit link is drawn on the
            // client; the cascadeCallback reloads the configuration box from loadConfigs.
            writer.Write(@"
<script type=""text/javascript"">
    $(document).ready(function () {
        
        window.tables[""scheduleTbl""] = MakeConfigtablesArray(""#scheduleTbl"", ""ScheduleActions.aspx"", {
            ""aoColumnDefs"": [
                {
                    ""mdata"": """",
                    ""mRender"": function () {
                    var temp = $(""<div/>"");
                    var link = $(""<a/>"", { href: '#'}).addClass(""editSchedule"");
                    var img = $(""<img />"", { src: '");
            // LS.General.PathPrefix() supplies the leading part of every image and page URL
            // written in these pieces, so each path is written as that prefix followed by a
            // relative path.
            writer.Write(LS.General.PathPrefix());
            writer.Write(@"images/edit.png'}).addClass(""left icon2"");
                    img.appendTo(link);
                    link.appendTo(temp);
                    return temp.html();
                }, ""aTargets"": [7]
            }]
        }, """", undefined, {cascadeCallback: function () {
            $(""#configBox"").load(""ScheduleActions.aspx?action=loadConfigs"");
        }})[""scheduleTbl""];
        
        $(""#schedulesLink"").addClass(""active"");
    });

    $(document).on('click', '.editSchedule', function (event) {
        event.preventDefault();
        var scheduleId = $(this).parents().eq(1).children().eq(2).text();
        StandardDialog(""");
            // The edit handler takes the schedule ID from the row's third cell, the ScheduleID
            // column, and opens the editSchedule dialog. The save reply is parsed as JSON: when
            // Error is set the dialog stays open with Emsg shown in its button pane, otherwise the
            // schedule table and the configuration box are reloaded and the dialog may close.
            writer.Write(LS.General.PathPrefix());
            writer.Write(@"deployment/ScheduleActions.aspx?action=editSchedule&scheduleID="" + scheduleId, ""Edit schedule"", function (data) {
            var r = $.parseJSON(data);
            if (r.Error) {
                $("".ui-dialog-buttonpane .verror"").remove();
                $("".ui-dialog-buttonpane"").prepend(""<div style='float: left;' class='verror' data-cy='errormessage'>  <span class='rred'>Error while saving:<br /> "" + r.Emsg + ""</span><br></div>"");
                return false;
            }

            $(""#scheduleContent"").load(""");
            writer.Write(LS.General.PathPrefix());
            writer.Write(@"deployment/ScheduleActions.aspx?action=loadSchedules"");
            $(""#configBox"").load(""");
            writer.Write(LS.General.PathPrefix());
            writer.Write(@"deployment/ScheduleActions.aspx?action=loadConfigs"");
            return true;
        });
    });
</script>
    <div>
        <a rel=""scheduleTbl"" class=""AddForm btn"" data-testid=""button-AddForm"" title=""Add schedule"" href=""");
            // New schedule opens the addSchedule action answered by RenderScheduleDialog; rel
            // names the table the new row belongs to.
            writer.Write(LS.General.PathPrefix());
            writer.Write(@"deployment/ScheduleActions.aspx?action=addSchedule"" data-cy=""deployments-scheduleddeployments-newschedule"">
            <img class=""icon"" src=""");
            writer.Write(LS.General.PathPrefix());
            writer.Write(@"images/plus.png"" />New schedule </a>
    </div>
    <table id=""scheduleTbl"" class=""configtable smallTopMargin"" data-cy=""deployments-scheduleddeployments-schedules"">
        <thead>
            <tr class=""tableHeader"">
                <th>
                </th>
                <th>
                    Schedule name
                </th>
                <th class=""dummy"">
                </th>
                <th>
                    Start time
                </th>
                <th>
                    Execution mode
                </th>
                <th>
                    Execution
                </th>
                <th>
                    Interval
                </th>
                <th>
                </th>
                <th>
                </th>
            </tr>
        </thead>
        <tbody>
            ");
            // Each row must hold ScheduleName, ScheduleID, StartTime, ExecutionMode, WeekDays,
            // MonthDays and Interval; StartTime is cast to DateTime and the masks and interval are
            // parsed as numbers, so a null or non-numeric value there throws.
            foreach (DataRow r in Schedules.Rows)
            {
                writer.Write(@"
            <tr>
                <td>
                    <img src=""");
                writer.Write(LS.General.PathPrefix());
                writer.Write(@"images/clock_yellow.png"" />
                </td>
                <td axis=""Name"">");
                // Values taken from the data are HTML-encoded before they go into a cell, so names
                // containing markup characters show as text.
                writer.Write(HttpUtility.HtmlEncode(r["ScheduleName"]));
                writer.Write(@"</td>
                <td class=""dummy"" axis=""ScheduleID"">");
                writer.Write(HttpUtility.HtmlEncode(r["ScheduleID"]));
                writer.Write(@"</td>
                <td axis=""StartTime"" class=""lock"">");
                // Dates are formatted with the current user's DateTimeFormat string, the same
                // format the schedule dialog's date picker is set up with.
                writer.Write(HttpUtility.HtmlEncode(((DateTime)r["StartTime"]).ToString(LS.User.Current().DateTimeFormat)));
                writer.Write(@"</td>
                <td axis=""ExecutionMode"" class=""lock"">");
                writer.Write(HttpUtility.HtmlEncode(r["ExecutionMode"]));
                writer.Write(@"</td>
                <td axis=""Execution"" class=""lock"">
                    ");
                // The Execution cell says when the schedule fires: weekday names for Weekly,
                // Everyday for Daily, ordinal month days for Monthly, and the start date alone for
                // Interval and Once. A Weekly or Monthly row whose mask is zero writes nothing
                // here.
                if (r["ExecutionMode"].ToString() == "Weekly")
                {
                    // Example: WeekDays 62 has bits 2 to 6 set and shows "Every Mon, Tue, Wed,
                    // Thu, Fri".
                    string days = WeekIntToString(int.Parse(r["WeekDays"].ToString()));
                    if (days != "")
                        Response.Write("Every " + days);
                }
                else if (r["ExecutionMode"].ToString() == "Daily")
                {
                    Response.Write("Everyday");
                }
                else if (r["ExecutionMode"].ToString() == "Monthly")
                {
                    // Example: MonthDays 5 has bits 1 and 3 set and shows "Every 1st, 3rd".
                    string days = MonthIntToString(int.Parse(r["MonthDays"].ToString()));
                    if (days != "")
                        Response.Write("Every " + days);
                }
                else if (r["ExecutionMode"].ToString() == "Interval")
                {
                    // Only the text before the first space of the formatted start time is kept,
                    // which is the date when the user's format separates date and time by a space,
                    // e.g. "01-03-2015 14:00" gives "01-03-2015".
                    Response.Write("Starts on " + ((DateTime)r["StartTime"]).ToString(LS.User.Current().DateTimeFormat).Split(' ')[0]);
                }
                else if (r["ExecutionMode"].ToString() == "Once")
                {
                    Response.Write("On " + ((DateTime)r["StartTime"]).ToString(LS.User.Current().DateTimeFormat).Split(' ')[0]);
                }
                writer.Write(@"
                </td>
                <td axis=""Interval"" class=""lock"">
                    ");
                // Once schedules, and any schedule whose stored Interval text is "0", show None.
                if (r["ExecutionMode"].ToString() != "Once" && r["Interval"].ToString() != "0")
                {
                    // For Daily, Weekly and Monthly the stored ticks are read only for their Hours
                    // part (0 to 23), the repeat period within a day offered by WriteHourOptions.
                    // Example: 216,000,000,000 ticks is 6 hours and shows "Every 6 hours"; a span
                    // whose Hours part is zero shows None.
                    if (r["ExecutionMode"].ToString() != "Interval")
                    {
                        Int64 ticks = Int64.Parse(r["Interval"].ToString());
                        TimeSpan elapsedSpan = new TimeSpan(ticks);

                        int hours = elapsedSpan.Hours;
                        if (hours != 0)
                        {
                            Response.Write("Every " + hours.ToString() + " hours");
                        }
                        else
                        {
                            Response.Write("None");
                        }
                    }
                    else
                    {
                        // Interval schedules show days, hours and minutes through
                        // IntervalTicksToString, e.g. "Every 1d, 2h, 30m".
                        string time = IntervalTicksToString(Int64.Parse(r["Interval"].ToString()));
                        Response.Write("Every " + time);
                    }
                }
                else
                {
                    Response.Write("None");
                }
                writer.Write(@"
                </td>
                <td>
                </td>
                <td>
                    <a href=""#"" rel=""delSchedule"" class=""table-action-deletelink"">
                        <img src=""");
                writer.Write(LS.General.PathPrefix());
                writer.Write(@"images/delete16.png"" class=""left icon2"" /></a>
                </td>
            </tr>
            ");
            }
            // One empty row classed dummy, with the same axis cells as a data row, is always
            // written after the data rows, also when Schedules has no rows.
            writer.Write(@"
            <tr class=""dummy"">
                <td>
                    <img src=""");
            writer.Write(LS.General.PathPrefix());
            writer.Write(@"images/clock_yellow.png"" />
                </td>
                <td axis=""Name""></td>
                <td class=""dummy"" axis=""ScheduleID""></td>
                <td axis=""StartTime"" class=""lock""></td>
                <td axis=""ExecutionMode"" class=""lock""></td>
                <td axis=""Execution"" class=""lock""></td>
                <td axis=""Interval"" class=""lock""></td>
                <td></td>
                <td>
                    <a href=""#"" rel=""delSchedule"" class=""table-action-deletelink"">
                        <img src=""");
            writer.Write(LS.General.PathPrefix());
            writer.Write(@"images/delete16.png"" class=""left icon2"" /></a>
                </td>
            </tr>
        </tbody>
    </table>
");
        }

        /// <summary>
        /// Writes the add/edit schedule dialog: a script block, then the schedule form
        /// (Controls[0]). The ready handler first sets up the date and month-day pickers with
        /// defaults and then, when editing, overwrites them from CurrentSchedule through the set
        /// functions written further down; for a new schedule it passes all Once radios to
        /// setLinkedRadioButtons and disables the interval inputs. Editing also swaps the OK button
        /// for one that first shows the next occurrence through the confirmschedulechange action.
        /// </summary>
        private void RenderScheduleDialog(HtmlTextWriter writer, Control container)
        {
            bool editing = Request["action"] == "editSchedule";
            writer.Write(@"
    <script type=""text/javascript"">
        
        $(document).ready(function () {

            initDatePicker();
            initMonthDayPicker();
         
            ");
            // The set functions called here are written further down under the same editing
            // condition, so calls and definitions must stay in step.
            if (editing)
            {
                writer.Write(@"
            setWeekdays();          //Set weekdayHdn values
            setDailyIntervals();    //Set interval radiobuttons
            setCalendarDays();      //Set days in calender
            setStartTime();         //Set startDate
            replaceOkButtonByConfirmButton();
            ");
            }
            else
            {
                // A new schedule starts with the Once radios and with every input named interval
                // disabled and styled as disabled.
                writer.Write(@"
            setLinkedRadioButtons($("".onceRbtn"")); 
            $('input[name=""interval""]').prop('disabled', true);
            $('input[name=""interval""]').addClass(""disabled"");
            ");
            }
            // Spinners cancel every key press and the date field cancels paste, so those values
            // change only through the spinner arrows and the picker. #modeHdn posts the chosen
            // mode as executionMode because the select has no name; setTypeForm gets the chosen
            // option's ref, such as DayBox. Each day click toggles selectedDay and rewrites
            // #weekDaysHdn from all selected days, e.g. Mon and Wed give "2,4".
            writer.Write(@"

            $("".spinner"").spinner();
            $("".spinner"").numeric();
            $("".spinner"").bind(""keydown"", function (event) {
                event.preventDefault();
            });

            $('#datepicker').bind(""paste"", function (e) {
                    e.preventDefault();
            });
            
            $(""#modeHdn"").val($(""#executionDrp"").val());
        
            setTypeForm($(""#executionDrp"").find("":selected"").attr(""ref""), $("".typeSection""));
        });

        $("".day"").on(""click"", function () {
            setWeekDay($(this));
            $(""#weekDaysHdn"").val(getWeekdays().toString());
        });

        $(""#executionDrp"").on('change', function () {
            setTypeForm($(""#executionDrp option:selected"").attr(""ref""), $("".typeSection""));
            $(""#modeHdn"").val($(this).val());
        });
    
        $(document).on(""change"", 'input.executeTimes', function() {
            setLinkedRadioButtons($(this));
        });

        $(document).off('click', '#confirmschedulechangebutton');
        $(document).on('click', '#confirmschedulechangebutton', function () {
            var scheduleIdParam = $('form#Form1').attr('action').slice($('form#Form1').attr('action').indexOf('?') + 1).split('&')[1];
            var scheduleName = encodeURIComponent(document.getElementById('schedulename').value);
            var startTime = encodeURIComponent(document.getElementById('datepicker').value);
            var mode = encodeURIComponent(document.getElementById('modeHdn').value);
            var intervalDays = encodeURIComponent(document.getElementById('Text1').value);
            var intervalHours = encodeURIComponent(document.getElementById('Text2').value);
            var intervalMinutes = encodeURIComponent(document.getElementById('Text3').value);
            var dailyOnce = encodeURIComponent(document.getElementById('DailyOnce').checked);
            var dailyMultipleSelect = encodeURIComponent(document.getElementById('DailyMultipleSelect').value);
            var weeklyOnce = encodeURIComponent(document.getElementById('WeekOnce').checked);
            var weeklyMultipleSelect = encodeURIComponent(document.getElementById('WeekMultipleSelect').value);
            var repeatWeekDays = encodeURIComponent(document.getElementById('weekDaysHdn').value);
            var monthOnce = encodeURIComponent(document.getElementById('MonthOnce').checked);
            var monthMultipleSelect = encodeURIComponent(document.getElementById('MonthMultipleSelect').value);
            var repeatDays = encodeURIComponent(document.getElementById('daysHdn').value);
            var url = ""&name="" + scheduleName + ""&start="" + startTime + ""&mode="" + mode + ""&intd="" + intervalDays + ""&inth="" + intervalHours + ""&intm="" + intervalMinutes + ""&d="" + dailyOnce + ""&ds="" + dailyMultipleSelect + ""&w="" + weeklyOnce + ""&ws="" + weeklyMultipleSelect + ""&rwd="" + repeatWeekDays + ""&m="" + monthOnce + ""&ms="" + monthMultipleSelect + ""&rd="" + repeatDays;

            StandardAppendDialog(""");
            // The confirm handler is bound on document, so it is removed before it is added;
            // reopening the dialog would otherwise run it once per opening. The schedule ID comes
            // from Form1's action: the text after '?' is split on '&' and the second part kept,
            // e.g. "action=editSchedule&scheduleID=7" gives "scheduleID=7". All edited values are
            // URI-encoded into the confirmation URL; accepting the confirmation clicks the hidden
            // original OK.
            writer.Write(LS.General.PathPrefix());
            writer.Write(@"deployment/ScheduleActions.aspx?action=confirmschedulechange&"" + scheduleIdParam + url, ""Next occurrence of this schedule"", function (data) {
                $("".ui-dialog-buttonset #dialogOK"").trigger('click');
                return true;
            });
        });


        ");
            // The functions below are written only when editing and embed values of the current
            // schedule directly into the script text.
            if (editing)
            {
                // setStartTime re-creates #datepicker with the user's jQuery date format and first
                // weekday, parses the stored start time, written in the user's .NET format, with
                // the matching moment format and writes it back. Because the ready handler calls
                // it after initDatePicker, it replaces the default of tomorrow.
                writer.Write(@"
        function setStartTime() {
            $('#datepicker').datepicker({ dateFormat: '");
                writer.Write(LS.User.Current().JDateFormat);
                writer.Write("', firstDay: '");
                writer.Write(LS.User.Current().Firstdayofweek);
                writer.Write(@"' });
            var date = new moment(""");
                writer.Write(((DateTime)CurrentSchedule["StartTime"]).ToString(LS.User.Current().DateTimeFormat));
                writer.Write(@""", """);
                writer.Write(LS.User.Current().GetJMoment(LS.Enums.DateTimeFormats.DateAndTime));
                writer.Write(@""");
            $('#datepicker').val(date.format(""");
                writer.Write(LS.User.Current().GetJMoment(LS.Enums.DateTimeFormats.DateAndTime));
                writer.Write(@"""));
            $(""#ui-datepicker-div"").addClass(""timepicker"");         //Class for styling 
        }

        function setWeekdays() {
            ");
                // setWeekdays stores the weekday mask in #weekDaysHdn as bit positions joined by "
                // ,", e.g. WeekDays 10 (bits 2 and 4) gives "2 ,4" for Mon and Wed; the day boxes
                // themselves are marked in RenderScheduleForm.
                List<int> days = new List<int>();
                int weekDays = Int32.Parse(CurrentSchedule["WeekDays"].ToString());
                days = bitIntToNumbers(weekDays);
                writer.Write(@"
            
            $(""#weekDaysHdn"").val(""");
                writer.Write(HttpUtility.HtmlEncode(string.Join(" ,", days.ToArray())));
                writer.Write(@""");
        }
        
        function setDailyIntervals() {
            ");
                // setDailyIntervals uses only the Hours part of the stored interval, as the
                // Interval column of RenderSchedules does; the same hour count is written into
                // every case of the switch below.
                Int64 ticks = Int64.Parse(CurrentSchedule["Interval"].ToString());
                TimeSpan elapsedSpan = new TimeSpan(ticks);
                int hours = elapsedSpan.Hours;
                writer.Write(@"
            switch (""");
                // The emitted switch tests the stored mode; Once and Interval have no case and
                // reach default, which picks the Once radios.
                writer.Write(HttpUtility.HtmlEncode(CurrentSchedule["ExecutionMode"]));
                writer.Write(@""") {");
                // Each entry holds a mode, the name and ref of that mode's hour select, and the
                // class that mode's radios share.
                string[][] intervalModes =
                {
                    new[] { "Daily", "DayInterval", "dayInterval" },
                    new[] { "Weekly", "WeekInterval", "weekInterval" },
                    new[] { "Monthly", "MonthInterval", "monthInterval" }
                };
                foreach (string[] mode in intervalModes)
                {
                    writer.Write(@"
            case """ + mode[0] + @""":
                ");
                    // Zero hours means the schedule fires once on each chosen day, so the Once
                    // radios are picked. Otherwise this mode's Every radio is picked together with
                    // the Once radios of the other two modes, and the hour select gets the count.
                    // Example: Weekly with 6 hours emits setLinkedRadioButtons on
                    // .multiRbtn[ref='WeekInterval'] and .onceRbtn:not(.weekInterval), then sets
                    // select WeekInterval to 6.
                    if (hours == 0)
                    {
                        writer.Write(@"
                setLinkedRadioButtons($("".onceRbtn"")); 
                ");
                    }
                    else
                    {
                        writer.Write(@"
                setLinkedRadioButtons($("".multiRbtn[ref='" + mode[1] + @"'], .onceRbtn:not(." + mode[2] + @")""));
                $(""select[name='" + mode[1] + @"']"").val(");
                        writer.Write(HttpUtility.HtmlEncode(hours));
                        writer.Write(@");
                ");
                    }
                    writer.Write(@"
                break;");
                }
                writer.Write(@"
            default:
                setLinkedRadioButtons($("".onceRbtn""));  
            }  
        }
        
        function setCalendarDays() {
            var days = new Array();
            ");
                // setCalendarDays pushes one Date per stored month day, built from '01/' + day +
                // '/2015', and adds them to the month picker; its onSelect reads only getDate()
                // back, so only the day of month matters. #daysHdn gets the days joined by " ,",
                // e.g. MonthDays 5 writes days 1 and 3 as "1 ,3". With an empty mask nothing is
                // added to the picker.
                int monthDays = Int32.Parse(CurrentSchedule["MonthDays"].ToString());
                List<int> dayList = bitIntToNumbers(monthDays);
                foreach (int day in dayList)
                {
                    writer.Write(@"
            days.push(new Date('01/'+");
                    writer.Write(HttpUtility.HtmlEncode(day));
                    writer.Write(@"+'/2015'));
            ");
                }
                writer.Write(@"
            
            $(""#daysHdn"").val(""");
                writer.Write(HttpUtility.HtmlEncode(string.Join(" ,", dayList.ToArray())));
                writer.Write(@""");
            
            if(days.length != 0){
                $('#dayPicker').multiDatesPicker('addDates', days);
            }
        }
        
        ");
            }
            // initDatePicker turns the user's .NET DateTimeFormat into jQuery UI terms: the first
            // "yyyy" becomes "yy", the first "MM" becomes "mm", and the text is split at the space
            // into date and time formats. Example: "dd-MM-yyyy HH:mm:ss" gives date "dd-mm-yy" and
            // time "HH:mm:ss". The user's first day of the week is passed on as well.
            writer.Write(@"
    
        function initDatePicker() {
            var format = """);
            writer.Write(LS.User.Current().DateTimeFormat);
            writer.Write(@""";
            var dateFormat = format.replace(""yyyy"", ""yy"");
            dateFormat = dateFormat.replace(""MM"", ""mm"");
            dateFormat = dateFormat.split(' ')[0];
            var timeFormat = format.split(' ')[1];

            $(""#datepicker"").datetimepicker({
                dateFormat: dateFormat,
                timeFormat: timeFormat,
                ampm: true,
                firstDay: '");
            writer.Write(LS.User.Current().Firstdayofweek);
            writer.Write(@"',
                stepSecond: 1
            });
            var date = new moment(""");
            // The field starts at the current moment tomorrow by the server clock, written in the
            // user's format and re-parsed by moment so the picker shows it in its own format.
            writer.Write(DateTime.Now.AddDays(1).ToString(LS.User.Current().DateTimeFormat));
            writer.Write(@""", """);
            writer.Write(LS.User.Current().GetJMoment(LS.Enums.DateTimeFormats.DateAndTime));
            writer.Write(@""");
            $('#datepicker').val(date.format(""");
            writer.Write(LS.User.Current().GetJMoment(LS.Enums.DateTimeFormats.DateAndTime));
            // initMonthDayPicker rewrites #daysHdn with the day of month of every picked date
            // after each pick. getWeekdays collects the value attribute of the inner div of each
            // .selectedDay, the numbers 1 to 7 written in RenderScheduleForm.
            // replaceOkButtonByConfirmButton hides the dialog's OK and adds the button whose
            // handler is bound above.
            writer.Write(@"""));
        }
    
        function initMonthDayPicker() {
            $(""#dayPicker"").multiDatesPicker(
            {   defaultDate: '03/01/2015',
                    onSelect: function () {
                    var dates = $('#dayPicker').multiDatesPicker('getDates', 'object');
                    var days = new Array();
                    $.each(dates, function () {
                        var temp = new Date(this);
                        var day = temp.getDate();
                        days.push(day);
                    });
                    $(""#daysHdn"").val(days.toString());
                }
            });
        }

        function setWeekDay(dayElement) {
            if (dayElement.is("".selectedDay"")) {
                dayElement.removeClass(""selectedDay"");
            } else {
                dayElement.addClass(""selectedDay"");
            }
        }

        function getWeekdays() {
            var days = new Array();
            $.each($("".selectedDay"").children(), function () {
                days.push($(this).attr(""value""));
            });
            return days;
        }

        function replaceOkButtonByConfirmButton() {
            $("".ui-dialog-buttonset #dialogOK"").hide();
            $('.ui-dialog-buttonset #dialogOK').after('<button type=""button"" id=""confirmschedulechangebutton"" class=""ui-button ui-widget ui-state-default ui-corner-all ui-button-text-only"" role=""button"" aria-disabled=""false"">Ok</button>');
        }
    </script>
<div class=""smallGeneralMargin"" id=""scheduleDialogContent"">
    ");
            // Controls[0] is the schedule form from RenderScheduleForm; the script above expects
            // its element IDs, such as schedulename, datepicker, modeHdn, Text1 to Text3, the
            // radio and select IDs, weekDaysHdn and daysHdn.
            container.Controls[0].RenderControl(writer);
            writer.Write(@"
</div>
");
        }

        /// <summary>
        /// Writes the deployment configuration table and its script. Each row of Configs becomes 21
        /// cells, several of them hidden helpers the script reads, such as the package ID, the
        /// config ID, the Enabled text and the run mode. The script draws the enable checkbox in
        /// column 15, and the Deploy now, edit and delete links in columns 18 to 20. Deploy now and
        /// the account warning depend on LS.CF.DeploymentActions.IsShareFilledIn(), written into
        /// the script as text and compared lower-cased with "true".
        /// </summary>
        private void RenderConfigs(HtmlTextWriter writer)
        {
            // full[16] is the hidden Enabled cell, whose text is "True" or "False" as Boolean's
            // ToString writes it further down; "True" checks the box, and a row that is not
            // enabled gets disabledBtn on its Deploy now link.
            writer.Write(@"
            <script type=""text/javascript"">
                $(document).ready(function () {

                    window.tables[""configTbl""] = MakeConfigtablesArray(""#configTbl"", ""ScheduleActions.aspx"", {
                        ""aoColumnDefs"": [
                            {
                                ""mRender"": function (data, type, full) {
                                    var temp = $(""<div/>"");
                                    var checkbox = $(""<input/>"", {type:""checkbox""});
                                    checkbox.attr(""title"", ""enabled"");
                                    checkbox.addClass(""enabled"");
                                    if(full[16] == ""True"") {
                                        checkbox.attr(""checked"", ""checked"");
                                    }
                                    checkbox.appendTo(temp);
                                    return temp.html();  
                                }, ""aTargets"": [15]
                            },
                            {
                                ""mRender"": function (data, type, full) {
                                    var enabled = full[16] == ""True"";
                                    var temp = $(""<div/>"");
                                    var link = $(""<a/>"", { title: ""Deploy now"", href: ""#"" }).addClass('executeNow btn scannow scanbtn');
                                    if (!enabled) link.addClass('disabledBtn');
                                    var img = $(""<img/>"", { src: '");
            writer.Write(LS.General.PathPrefix());
            writer.Write(@"images/action.png'});
                                    link.css(""width"",""85px"");
                                    img.css(""width"",""10px"");
                                    img.appendTo(link);
                                    link.append(""Deploy now"");
                                    link.appendTo(temp);
                                    return temp.html();
                                }, ""aTargets"": [18]
                            },
                            { ""mRender"": function () {
                                    var temp = $(""<div/>"");
                                    var link = $(""<a/>"", { href: '#'}).addClass('editConfig');
                                    var img = $(""<img/>"", { src: '");
            writer.Write(LS.General.PathPrefix());
            writer.Write(@"images/edit.png'}).addClass('left icon2');
                                    img.appendTo(link);
                                    link.appendTo(temp);
                                    return temp.html();
                                }, ""aTargets"": [19]
                            },
                            {
                                ""mRender"": function() {
                                    var temp = $(""<div/>"");
                                    var link = $(""<a/>"", { href: '#', rel: 'delConfig'}).addClass('table-action-deletelink');
                                    var img = $(""<img/>"", { src: '");
            writer.Write(LS.General.PathPrefix());
            writer.Write(@"images/delete16.png'}).addClass('left icon2');
                                    img.appendTo(link);
                                    link.appendTo(temp);
                                    return temp.html();
                                }, ""aTargets"": [20]
                            }
                        ],
                        ""shareFilledIn"" : """);
            // The same share check is also handed to the table setup as a lower-cased string.
            writer.Write(HttpUtility.HtmlEncode(LS.CF.DeploymentActions.IsShareFilledIn()));
            writer.Write(@""".toLowerCase()
                    },"""",function() {
                        $(""#configBox"").load(""");
            writer.Write(LS.General.PathPrefix());
            writer.Write(@"deployment/ScheduleActions.aspx?action=loadConfigs"");
                    })[""configTbl""];
                    
                    
                    $(document).on('click', '.executeNow', function (event) {
                        event.preventDefault();
                        if(!$(this).is("".disabledBtn"")) {
                            if (""");
            // Deploy now does nothing on a disabled button; otherwise it calls executeNow with
            // values read from the row's cells when the share check is true, and shows a warning
            // linking to the package share page when it is not.
            writer.Write(LS.CF.DeploymentActions.IsShareFilledIn());
            writer.Write(@""".toLowerCase() == ""true"") {
                                var row = $(this).parents().eq(1);
                                var configID = row.children().eq(3).text();
                                var packageID = row.children().eq(1).text();
                                var runMode = row.children().eq(16).text();
                                executeNow(configID, packageID, runMode);
                            } else {
                                CustomAlert(""Provide an account with read-execute rights only on the shared folder.<br/>Using an administrator account is a severe security risk!<br/>This password will be accessible to all users. Click <a href='");
            writer.Write(LS.General.PathPrefix());
            writer.Write(@"deployment/packageshares.aspx'>here</a> to enter the details."", ""Warning"", ""warning"");
                            }
                        }
                    });

                    $('.editConfig').on('click', function (event) {
                        event.preventDefault();
                        var configId = $(this).parents().eq(1).children().eq(3).text();
                        StandardDialog(""");
            writer.Write(LS.General.PathPrefix());
            // Edit reads the config ID from the row and opens the editConfig dialog; a JSON reply
            // with Error keeps the dialog open and shows Emsg, any other reply reloads #configBox.
            writer.Write(@"deployment/ScheduleActions.aspx?action=editConfig&configID="" + configId, ""Edit Package Configuration"", function (data) {
                            var r = $.parseJSON(data);
                            if (r.Error) {
                                $("".ui-dialog-buttonpane .verror"").remove();
                                $("".ui-dialog-buttonpane"").prepend(""<div style='float: left;' class='verror' data-cy='errormessage'>  <span class='rred'>Error while saving:<br /> "" + r.Emsg + ""</span><br></div>"");
                                return false;
                            }

                            $(""#configBox"").load(""");
            writer.Write(LS.General.PathPrefix());
            writer.Write(@"deployment/ScheduleActions.aspx?action=loadConfigs"");
                            return true;
                        });
                    });

                    $("".enabled"").on(""change"", function() {
                        var row = $(this).parents().eq(1);
                        var executionPlan = row.children().eq(6).html();
                        var img = row.children().eq(0).find(""img"");
                        var deployNowBtn = row.find("".executeNow"");
                        if ($(this).is("":checked"")) {
                            row.removeClass(""disabledRow"");
                            deployNowBtn.removeClass(""disabledBtn"");
                            if (executionPlan != ""After Scanning"") {
                                img.attr(""src"", """);
            // Toggling the enable checkbox restyles the row in the browser: it switches
            // disabledRow and disabledBtn and picks the icon by plan, the magnifier pair for
            // "After Scanning" and the stopwatch pair otherwise, the same four images the server
            // picks from Enabled and DeployAfterScan.
            writer.Write(LS.General.PathPrefix());
            writer.Write(@"images/stopwatch.png"");
                            }else{
                                img.attr(""src"", """);
            writer.Write(LS.General.PathPrefix());
            writer.Write(@"images/magnifier.png"");
                            }
                        }else {
                            row.addClass(""disabledRow"");
                            deployNowBtn.addClass(""disabledBtn"");
                            if(executionPlan != ""After Scanning""){
                                img.attr(""src"", """);
            writer.Write(LS.General.PathPrefix());
            writer.Write(@"images/stopwatch_disabled.png"");
                            }else{
                                img.attr(""src"", """);
            writer.Write(LS.General.PathPrefix());
            writer.Write(@"images/noMagnifier.png"");
                            }
                        }
                    });
                    
                    $("".showLastExecuted"").on(""click"", function(e) {
                        e.preventDefault();
                        var id = $(this).parents().eq(1).children().eq(3).html();
                        Standardpopup(""");
            // Show List opens a 350px popup of the showLastExecuted action for the row's config
            // ID, which RenderLastExecuted answers with one line per server.
            writer.Write(LS.General.PathPrefix());
            writer.Write(@"deployment/ScheduleActions.aspx?action=showLastExecuted&configID=""+id,""Last Executed"", undefined,""350px"");
                    });

                });

                function executeNow(configId, packageID, runMode) {
                    if(!$(this).is("".disabledBtn"")) {
                        if(""");
            writer.Write(HttpUtility.HtmlEncode(LS.CF.DeploymentActions.IsShareFilledIn()));
            writer.Write(@""".toLowerCase() == ""true""){
                            StandardDialog(""");
            writer.Write(LS.General.PathPrefix());
            // executeNow reuses the addConfig action with source=config, so RenderConfigForm posts
            // only hidden package and config fields plus the Wake on lan, retry and run-mode
            // controls. runMod is read back on the server as RunMod, which works because the query
            // string lookup ignores case.
            writer.Write(@"deployment/ScheduleActions.aspx?action=addConfig&source=config&packageID="" + packageID + ""&configID="" + configId + ""&runMod="" + runMode, ""Deploy"", function (data) {
                                var r = $.parseJSON(data);
                                if (r.Error) {
                                    $("".ui-dialog-buttonpane .verror"").remove();
                                    $("".ui-dialog-buttonpane"").prepend(""<div style='float: left;' class='verror' data-cy='errormessage'>  <span class='rred'>Error while saving:<br /> "" + r.Emsg + ""</span><br></div>"");
                                    return false;
                                } else {
                                    return true;
                                }
                            },undefined,undefined,""Are you sure you want to deploy this package?"");
                        }else{
                            CustomAlert(""Provide an account with read-execute rights only on the shared folder.<br/>Using an administrator account is a severe security risk!<br/>This password will be accessible to all users. Click <a href='");
            writer.Write(LS.General.PathPrefix());
            writer.Write(@"deployment/packageshares.aspx'>here</a> to enter the details."",""Warning"",""warning"");
                        }
                    }
                }
        
            </script>
            <div>
                <a rel=""configTbl"" class=""AddForm btn addConfig"" title=""Add deployment configuration"" href=""");
            // This link sends no source, so RenderConfigForm shows the execution plan, the package
            // list and the asset selection.
            writer.Write(LS.General.PathPrefix());
            writer.Write(@"deployment/ScheduleActions.aspx?action=addConfig"" data-cy=""deployments-scheduleddeployments-newdeploymentconfiguration"">
                    <img class=""icon"" src=""");
            writer.Write(LS.General.PathPrefix());
            writer.Write(@"images/plus.png"" />New deployment configuration 
                </a>
            </div>
            <table id=""configTbl"" class=""configtable smallTopMargin"" data-cy=""deployments-scheduleddeployments-configurations"">
                <thead>
                    <tr class=""tableHeader"">
                        <th></th>
                        <th class=""dummy""></th>
                        <th>Package</th>
                        <th class=""dummy""></th>
                        <th>Assets</th>
                        <th>Destination</th>
                        <th>Execution plan</th>
                        <th>Next execution</th>
                        <th>Wake on Lan</th>
                        <th>Boot time</th>
                        <th>Last execution</th>
                        <th>Creator</th>
                        <th>Creation date</th>
                        <th>Last modifier</th>
                        <th>Modification date</th>
                        <th>Enable</th>
                        <th class=""dummy""></th>
                        <th class=""dummy""></th>
                        <th></th>
                        <th></th>
                        <th></th>
                    </tr>
                </thead>
                <tbody>
                    ");
            // Configs must hold every column read below; Enabled, DeployAfterScan and LinkType are
            // cast directly, and CreationDate and, for scheduled rows, NextExecution are cast to
            // DateTime, so a null in any of them throws.
            foreach (DataRow r in Configs.Rows)
            {
                writer.Write(@"
                    <tr ");
                // A configuration whose Enabled text parses as false gets the disabledRow class on
                // its row.
                if (!Boolean.Parse(r["Enabled"].ToString()))
                {
                    Response.Write("class=\"disabledRow\"");
                }
                writer.Write(@">
                        <td>");
                // Icon choice: enabled and scheduled gives stopwatch, enabled and after scanning
                // gives magnifier, and the disabled pair is stopwatch_disabled and noMagnifier.
                string icon;
                if ((bool)r["Enabled"])
                {
                    icon = !(bool)r["DeployAfterScan"] ? "stopwatch.png" : "magnifier.png";
                }
                else
                {
                    icon = !(bool)r["DeployAfterScan"] ? "stopwatch_disabled.png" : "noMagnifier.png";
                }
                writer.Write("<img src=\"");
                writer.Write(LS.General.PathPrefix());
                writer.Write("images/" + icon + "\" />");
                writer.Write(@"</td>
                        <td class=""dummy"" axis=""PackageID"" >");
                writer.Write(HttpUtility.HtmlEncode(r["PackageID"]));
                writer.Write(@"</td>
                        <td axis=""Package"" class=""lock"" style=""max-width: 250px;text-overflow: ellipsis; overflow: hidden"" data-cy=""deployments-scheduleddeployments-configurations-package"">");
                writer.Write(HttpUtility.HtmlEncode(r["PackageName"]));
                writer.Write(@"</td>
                        <td axis=""ID"" class=""dummy"" >");
                writer.Write(HttpUtility.HtmlEncode(r["ConfigID"]));
                writer.Write(@"</td>
                        ");
                // The Assets text depends on LinkType: 0 shows the report title, 1 the asset
                // group, 2 the names SelectedAssets holds for this ConfigID joined by ", "; any
                // other value leaves it empty. The same text is the span's title, so a list cut
                // off by the ellipsis can be read on hover.
                string assetList = "";
                if ((int)r["LinkType"] == 0)
                {
                    assetList = r["Reporttitle"].ToString();
                }
                else if ((int)r["LinkType"] == 1)
                {
                    assetList = r["AssetGroup"].ToString();
                }
                else if ((int)r["LinkType"] == 2)
                {
                    assetList = string.Join(", ", SelectedAssets[int.Parse(r["ConfigID"].ToString())]);
                }
                writer.Write(@"
                        <td class=""lock"" style=""max-width: 200px; overflow: hidden; text-overflow: ellipsis;""><span title=""");
                writer.Write(HttpUtility.HtmlEncode(assetList));
                writer.Write(@""">");
                writer.Write(HttpUtility.HtmlEncode(assetList));
                writer.Write(@"</span></td>
                        <td axis=""AssetCollection"" class=""lock"">");
                // Destination names the same LinkType as Report, Group or Selection, the numbers
                // the Deploy on radios of the configuration form post as assetType.
                if ((int)r["LinkType"] == 0)
                {
                    Response.Write("Report");
                }
                else if ((int)r["LinkType"] == 1)
                {
                    Response.Write("Group");
                }
                else if ((int)r["LinkType"] == 2)
                {
                    Response.Write("Selection");
                }
                writer.Write(@"</td>
                        <td axis=""Schedule"" class=""lock"">");
                // A configuration deployed after scanning has no schedule, so both Schedule and
                // Next execution show After Scanning and NextExecution is never cast for it.
                if (!(bool)r["DeployAfterScan"])
                {
                    Response.Write(HttpUtility.HtmlEncode(r["ScheduleName"]));
                }
                else
                {
                    Response.Write("After Scanning");
                }
                writer.Write(@"</td>
                        <td axis=""NextExecution"" class=""lock"">");
                if (!(bool)r["DeployAfterScan"])
                {
                    Response.Write(HttpUtility.HtmlEncode(((DateTime)r["NextExecution"]).ToString(LS.User.Current().DateTimeFormat)));
                }
                else
                {
                    Response.Write("After Scanning");
                }
                writer.Write(@"</td>
                        <td axis=""WakeOnLan"" class=""lock"">");
                // WOL is compared as lower-cased text, so a stored true of either casing shows Yes
                // and anything else No.
                writer.Write(HttpUtility.HtmlEncode(r["WOL"].ToString().ToLower() == "true" ? "Yes" : "No"));
                writer.Write(@"</td>
                        <td axis=""WakeOnLanTime"" class=""lock"">");
                writer.Write(HttpUtility.HtmlEncode(r["WOLTime"]));
                writer.Write(" ");
                // A null WOLTime leaves the cell without a number or unit; otherwise e.g. 5 shows
                // "5 min".
                if (r["WOLTime"] != DBNull.Value)
                {
                    Response.Write("min");
                }
                writer.Write(@"</td>
                        <td class=""lock"">");
                // Last execution depends on how many rows ScanningServers has. With one server,
                // Execution gives the time for this ConfigID, and DateTime.MinValue there means no
                // entry, shown as a link to that server's installer log report. With several
                // servers a Show List link opens the per-server popup; with none, Error is shown.
                if (ScanningServers.Rows.Count == 1)
                {
                    if (Execution[r["ConfigID"].ToString()] != DateTime.MinValue)
                    {
                        Response.Write(HttpUtility.HtmlEncode(Execution[r["ConfigID"].ToString()].ToString(LS.User.Current().DateTimeFormat)));
                    }
                    else
                    {
                        Response.Write("<a href='" + LS.General.PathPrefix() + "Report/report.aspx?det=web50deploymentLogs&title=Installer+Logs%3a+" + ScanningServers.Rows[0][0] + "&@Servername=" + ScanningServers.Rows[0][0] + "'>No entry in logs</a>");
                    }
                }
                else if (ScanningServers.Rows.Count > 1)
                {
                    Response.Write("<a style='color:#0084B4' class='showLastExecuted' href='#'><img src='" + LS.General.PathPrefix() + "images/list.png' style='display: inline-block;margin:0px 3px;'/><span style='vertical-align: bottom;'>Show List</span></a>");
                }
                else
                {
                    Response.Write("Error");
                }
                writer.Write(@"
                        </td>
                        <td axis=""Creator"" class=""lock"" >");
                writer.Write(HttpUtility.HtmlEncode(r["Creator"]));
                writer.Write(@"</td>
                        <td axis=""CreationDate"" class=""lock"" >");
                writer.Write(HttpUtility.HtmlEncode(((DateTime)r["CreationDate"]).ToString(LS.User.Current().DateTimeFormat)));
                writer.Write(@"</td>
                        <td axis=""Modifier"" class=""lock"" >");
                writer.Write(HttpUtility.HtmlEncode(r["Modifier"].ToString()));
                writer.Write(@"</td>
                        <td axis=""ModificationDate"" class=""lock"" >");
                // A null ModificationDate turns into an empty string, so the cast is skipped and
                // the cell stays empty.
                if (r["ModificationDate"].ToString() != "")
                {
                    Response.Write(HttpUtility.HtmlEncode(((DateTime)r["ModificationDate"]).ToString(LS.User.Current().DateTimeFormat)));
                }
                writer.Write(@"</td>
                        <td></td>
                        <td class=""dummy"">");
                // The Enabled text written here is what the checkbox renderer compares with
                // "True"; RunMode follows in the next hidden cell.
                writer.Write(HttpUtility.HtmlEncode(r["Enabled"]));
                writer.Write(@"</td>
                        <td class=""dummy"">");
                writer.Write(HttpUtility.HtmlEncode(r["RunMode"]));
                writer.Write(@"</td>
                        <td></td>
                        <td></td>
                        <td></td>
                    </tr>
                    ");
            }
            // One empty row classed dummy, with the same 21 cells as a data row, is always written
            // after the data rows.
            writer.Write(@"
                    <tr class=""dummy"">
                        <td></td>
                        <td class=""dummy"" axis=""PackageID""></td>
                        <td axis=""Package"" class=""lock""></td>
                        <td class=""dummy"" axis=""ID""></td>
                        <td class=""lock"" style=""max-width: 200px; overflow: hidden; text-overflow: ellipsis;""></td>
                        <td axis=""AssetCollection"" class=""lock""></td>
                        <td axis=""Schedule"" class=""lock""></td>
                        <td axis=""NextExecution"" class=""lock""></td>
                        <td axis=""WakeOnLan"" class=""lock""></td>
                        <td axis=""WakeOnLanTime"" class=""lock""></td>
                        <td class=""lock""></td>
                        <td axis=""Creator"" class=""lock"" ></td>
                        <td axis=""CreationDate"" class=""lock"" ></td>
                        <td axis=""Modifier"" class=""lock"" ></td>
                        <td axis=""ModificationDate"" class=""lock"" ></td>
                        <td></td>
                        <td class=""dummy""></td>
                        <td class=""dummy""></td>
                        <td></td>
                        <td></td>
                        <td></td>
                    </tr>
                </tbody>
            </table>
    
           ");
        }

        /// <summary>
        /// Writes the add/edit configuration dialog: setup script tuned to CurrentConfig and the
        /// request source, handlers for the controls of the configuration form, styles, and then
        /// that form (Controls[1]). At render time the server decides which asset selector is
        /// visible and whether the run-mode rows start hidden; in the browser the handlers repeat
        /// those decisions when the user changes the asset type or the package.
        /// </summary>
        private void RenderConfigDialog(HtmlTextWriter writer, Control container)
        {
            bool editing = Request["action"] == "editConfig";
            writer.Write(@"
        <script type=""text/javascript"">
            $(document).ready(function() {
                $("".numeric"").numeric();
                $("".numeric"").spinner();
                
                ");
            // The boot-time spinner starts disabled unless an existing configuration has Wake on
            // lan on; the WOLChk handler below switches it afterwards.
            if (!editing || (editing && !bool.Parse(CurrentConfig["WOL"].ToString())))
            {
                writer.Write(@"
                $(""#bootTimeSpn"").spinner(""disable"");
                ");
            }
            // One asset selector is shown at start: the group list for a new configuration, or
            // when editing the one matching the stored LinkType (0 report, 1 group, 2 selection
            // together with its chosen-assets box). The Deploy on handler swaps selectors only
            // while one is visible.
            if (!editing)
            {
                writer.Write(@"
                $(""#assetGroupDrp"").show();
                ");
            }
            else if (editing)
            {
                if (CurrentConfig["LinkType"].ToString() == "0")
                {
                    writer.Write(@"
                $(""#reportDrp"").show();
                ");
                }
                else if (CurrentConfig["LinkType"].ToString() == "1")
                {
                    writer.Write(@"
                $(""#assetGroupDrp"").show();
                ");
                }
                else if (CurrentConfig["LinkType"].ToString() == "2")
                {
                    writer.Write(@"
                $(""#assetsbox"").show();
                $(""#selectedAssetsBox"").show();
                ");
                }
            }
            // The run-mode rows start hidden when the package's run mode is anything but -1, the
            // same rule the GetPackageRunMode reply follows below. From a package or Deploy now
            // the mode arrives as RunMod; an absent or non-numeric value keeps the rows. Otherwise
            // the first row of Packages, the first option of the package list, decides.
            if (Request["source"] == "package" || Request["source"] == "config")
            {
                //runMod is hidden when it's package,
                int runMode;
                if (Int32.TryParse(Request["RunMod"], out runMode) && runMode != -1)
                {
                    writer.Write(@"
                $("".runModeRow"").hide();
                ");
                }
            }
            else
            {
                if (Packages.Rows.Count != 0 && Int32.Parse(Packages.Rows[0]["RunMode"].ToString()) != -1)
                {
                    writer.Write(@"
                $("".runModeRow"").hide();
                ");
                }
            }
            writer.Write(@"
                $("".info"").tooltip();

                ");
            // When editing, OK is replaced by the button that first checks for a disabled package.
            if (editing)
            {
                writer.Write(@"
                    replaceOkButtonByWarningButton();
                ");
            }
            // ready is set to true and not changed anywhere in this script, so the Deploy on
            // handler always runs.
            writer.Write(@"
            });
            
            var ready = true;
            
            $(""#addAssetsBtn"").on('click', function () {
                StandardAppendDialog(""");
            // Select Assets opens the picker with asset type -1. Its OK callback copies the
            // working selection from #tempSelectedAssets into #selectedAssets, rebuilds the
            // chosen-assets table and writes the IDs without their asset_ prefix into
            // #selectedAssetIds, which posts as assets. Example:
            // {"asset_12":"PC1","asset_40":"PC2"} gives "12,40". An empty selection clears the IDs
            // and hides the box.
            writer.Write(LS.General.PathPrefix());
            writer.Write("deployment/ScheduleActions.aspx?action=addassets&selectedAssets&assettype=");
            writer.Write(HttpUtility.HtmlEncode(-1));
            writer.Write(@""", ""Add Assets"", function(parameters) {
                    var selectedAssetTbl = $(""#selectedAssetsTbl"");
                    selectedAssetTbl.empty();
                    $(""#selectedAssets"").val($(""#tempSelectedAssets"").val());
                    var selectedAssets = $(""#tempSelectedAssets"").val() != """" ? JSON.parse($(""#tempSelectedAssets"").val()) : new Object();
                    if(Object.keys(selectedAssets).length != 0){
                        var assetIDs = new Array();
                        $.each(Object.keys(selectedAssets),function () {
                            assetIDs.push(this.toString().replace(""asset_"",""""));
                            selectedAssetTbl.append(""<tr><td style='display:none'>""+this+""</td><td style='width:16px'><img src='");
            writer.Write(LS.General.PathPrefix());
            // Changing Deploy on hides the visible selector and shows the element named by the
            // radio's ref, which is assetGroupDrp, reportDrp or assetsbox; nothing changes when no
            // selector is visible.
            writer.Write(@"images/windows16.png' class='icon'></td><td class='selected'>""+selectedAssets[this]+""</td></tr>"");
                        });
                        $(""#selectedAssetIds"").val(assetIDs.join("",""));
                        $(""#selectedAssetsBox"").show();
                    }else{
                        $(""#selectedAssetIds"").val("""");
                        $(""#selectedAssetsBox"").hide();
                    }
                }); 
            });

            $('input[name=""assetType""]').on('change', function () {
                var fieldname = $(this).attr(""ref"");
                
                if(ready) {
                    var visibles = $("".assetSelector"").filter(function () {
                        if ($(this).css(""display"") != ""none"") {
                            return true;
                        } else {
                            return false;
                        }
                    });
                    
                    if(visibles.length != 0) {
                        visibles.hide();
                        $(""#"" + fieldname).show(); 
                    }
                }
            });
            
            $('#packageDrp').on('change', function () {
                $.post(""");
            // Picking another package asks DeploymentActions.aspx for its run mode and shows the
            // run-mode rows only when the reply is "-1". Checking Wake on lan enables the
            // boot-time spinner and unchecking it disables the spinner again.
            writer.Write(LS.General.PathPrefix());
            writer.Write(@"deployment/DeploymentActions.aspx?action=GetPackageRunMode&PackageID=""+$(this).val(),function(result) {
                    if(result != ""-1"") {
                        $("".runModeRow"").hide();
                    }else {
                        $("".runModeRow"").show();
                    }
                });
            });

            $(""#WOLChk"").on('change',function () {
                if ($(this).is("":checked"")) {
                    $(""#bootTimeSpn"").spinner(""enable"");
                } else {
                    $(""#bootTimeSpn"").spinner(""disable"");
                }
            });
            
            $(""[name='retry']"").on(""change"", radioButtonSwap);
            
            $(""[name='executionPlan']"").on(""change"", radioButtonSwap);

            $(document).off('click', '#confirmdisabledpackageselectbutton');
            $(document).on('click', '#confirmdisabledpackageselectbutton', function (event) {
                ");
            // The disabled-package check is written only when editing, the only case in which
            // replaceOkButtonByWarningButton adds this button. A package whose option text
            // contains "disabled" in any casing first gets the warning dialog, with " (Disabled)"
            // cut from the name; accepting it clicks the hidden OK. Any other package shows the
            // normal OK again, hides this button and clicks OK.
            if (editing)
            {
                writer.Write(@"
                    event.preventDefault();
                    var selectedPackageName = $('#packageDrp :selected').text().trim();
                    if (selectedPackageName.toLocaleLowerCase().includes('disabled')) {
                        var packageName = selectedPackageName.replace(' (Disabled)', '');
                        StandardAppendDialog(""");
                writer.Write(LS.General.PathPrefix());
                writer.Write(@"deployment/ScheduleActions.aspx?action=confirmdisabledpackageselect&packageName="" + encodeURIComponent(packageName),
                            ""Disabled package selected"", function(data) {
                                $("".ui-dialog-buttonset #dialogOK"").trigger('click');
                                return true;
                            });
                    } else {
                        $("".ui-dialog-buttonset #dialogOK"").show();
                        $("".ui-dialog-buttonset #confirmdisabledpackageselectbutton"").hide();
                        $("".ui-dialog-buttonset #dialogOK"").trigger('click');
                    }
                ");
            }
            // radioButtonSwap disables and unchecks every element whose ref names any radio of the
            // changed group, also disabling numeric spinners, then clears disabled on the elements
            // that reference the chosen radio. Example: choosing After scanning disables
            // scheduleDrp, WOLChk and bootTimeSpn, all with ref=scheduleRbtn; choosing Retry
            // during enables the retryTime select.
            writer.Write(@"
            });

            function radioButtonSwap() {
                var clickedRbtnId = $(this).attr(""id"");
                var buttonGroup = $(""input[name='"" + $(this).attr(""name"") + ""']"");
                $.each(buttonGroup, function () {
                    var id = $(this).attr(""id"");
                    $(""[ref='"" + id + ""']"").prop('disabled', true);
                    $(""[ref='"" + id + ""']"").addClass(""disabled"");
                    $(""[ref='"" + id  + ""']"").prop(""checked"",false);
                    $.each($(""[ref='"" + id + ""']""),function () {
                        if($(this).is("".numeric"")) {
                            $(this).spinner(""disable"");
                        }
                    });
                });

                $(this).prop('checked', true);
                
                if(!$(this).is("".numeric"")) {
                    $(""[ref='"" + clickedRbtnId + ""']"").prop('disabled', false);
                    $(""[ref='"" + clickedRbtnId + ""']"").removeClass(""disabled"");
                }
            }

            function replaceOkButtonByWarningButton() {
                $("".ui-dialog-buttonset #dialogOK"").hide();
                $('.ui-dialog-buttonset #dialogOK').after('<button type=""button"" id=""confirmdisabledpackageselectbutton"" class=""ui-button ui-widget ui-state-default ui-corner-all ui-button-text-only"" role=""button"" aria-disabled=""false"">Ok</button>');
            }
        </script>
        <style type=""text/css"">
            #estimatedBootTime span {
                float: left;
            }
            #estimatedBootTime #bootTimeSpn {
                max-width: 30px;
            }
            #estimatedBootTime p {
                float: left;
                margin: 0px;
                padding-top: 3px;
                padding-left: 3px;
            }
            #estimatedBootTime img {
                float: left;
                cursor: help;
                margin-left: 10px;
                padding-top: 3px;
            }
            #runModeTd #runModenr1 {
                float: left;
            }
            #runModeTd span {
                float: left;
                padding-top: 3px;
                margin-left: 4px;
            }
            #runModeTd img {
                float: left;
                cursor: help;
                margin-left: 10px;
                padding-top: 3px;
            }
        </style>
        <div class=""smallGeneralMargin"" id=""ConfigDialogContent"">
            ");
            // Controls[1] is the form from RenderConfigForm; the script above expects its IDs,
            // such as packageDrp, WOLChk, bootTimeSpn, the asset selectors and selectedAssetIds.
            container.Controls[1].RenderControl(writer);
            writer.Write(@"
        </div>  
    ");
        }

        /// <summary>
        /// Lists each device in Executions with its last execution time in the user's format; this
        /// is the popup that Show List opens from the configuration table.
        /// </summary>
        private void RenderLastExecuted(HtmlTextWriter writer)
        {
            writer.Write(@"
    <form>
        <table style=""border-collapse: collapse; width:100%"">
            ");
            foreach (string device in Executions.Keys)
            {
                writer.Write(@"
                <tr><td style=""border-bottom: 1px dashed rgb(214, 214, 214); padding: 3px"">");
                writer.Write(HttpUtility.HtmlEncode(device));
                writer.Write(@"</td>
                    <td style=""border-bottom: 1px dashed rgb(214, 214, 214); padding: 3px"">
                        ");
                // DateTime.MinValue is treated as no entry and becomes a link to that device's
                // installer log report.
                if (Executions[device] == DateTime.MinValue)
                {
                    Response.Write("<a href='" + LS.General.PathPrefix() + "Report/report.aspx?det=web50deploymentLogs&title=Installer+Logs%3a+" + device + "&@Servername=" + device + "'>No entry in logs</a>");
                }
                else
                {
                    Response.Write(Executions[device].ToString(LS.User.Current().DateTimeFormat));
                }
                writer.Write(@"
                    </td></tr>    
            ");
            }
            writer.Write(@"
        </table>
    </form>
    ");
        }

        /// <summary>
        /// Writes the asset picker: a server-side DataTables grid fed by the getassetslist action
        /// and a hidden #tempSelectedAssets holding the working selection as JSON keyed by row id.
        /// On init the grid copies the committed selection from the configuration form's
        /// #selectedAssets into the working copy; clicks change only the working copy, and the
        /// Select Assets OK callback in RenderConfigDialog commits it, so leaving the picker any
        /// other way keeps the old selection.
        /// </summary>
        private void RenderAddAssets(HtmlTextWriter writer, Control container)
        {
            // A grid left on #addassettable from an earlier opening is destroyed before the new
            // one is built on the same table.
            writer.Write(@"
    <script type=""text/javascript"">
        $('#addassettable').dataTable().fnDestroy();
        var assetTypesArray = """);
            writer.Write(HttpUtility.HtmlEncode(Request["assettype"]));
            writer.Write(@""".split(',');
        var assetTypes = assetTypesArray.length > 0 ? ""&"" : """";

        for(var i = 0; i < assetTypesArray.length; i++) {
            // Trim the excess whitespace.
            assetTypesArray[i] = assetTypesArray[i].replace(/^\s*/, """").replace(/\s*$/, """");
            // Add additional code here, such as:
            assetTypes += ""assettype="" + assetTypesArray[1];
        }

        var table = $('#addassettable').dataTable({
            ""bSortCellsTop"": true,
            ""bProcessing"": true,
            ""bServerSide"": true,
            ""sAjaxSource"": """);
            // sScrollY is the wrapper height less 55 px, 376 - 55 = 321 px with the height set
            // below. fnDrawCallback re-ticks every row found in the working copy after each draw,
            // because a server-side draw replaces the rows, and fnInfoCallback puts the total
            // count in the dialog title.
            writer.Write(LS.General.PathPrefix());
            writer.Write("deployment/ScheduleActions.aspx?action=getassetslist&assettype=");
            writer.Write(HttpUtility.HtmlEncode(Request["assettype"]));
            // A row click toggles that row in the working copy; with more than one asset type the
            // stored value is the icon file name, '|||||' and the asset name, otherwise the name
            // alone. Shift-click gives the rows from the previous click up to this one the same
            // state, e.g. a click on row 2 then a shift-click on row 5 also sets rows 2, 3 and 4.
            // The empty-table placeholder row is ignored.
            writer.Write(@""",
            ""bScrollInfinite"": true,
            ""bScrollCollapse"": true,
            ""width"": 720,
            ""bAutoWidth"": false, //speed boost
            ""bDeferRender"": true, //speed boost
            ""sScrollY"": $(""#tblassetwrap"").height() - 55,
            ""iDisplayLength"": 80,
            ""fnDrawCallback"": function (oSettings) {
                var addassettable = $(""#addassettable"");
                var selectedAssetsStr = $(""#tempSelectedAssets"").val();
                var selectedAssets = selectedAssetsStr != """" ? JSON.parse(selectedAssetsStr) : new Object();
                if (Object.keys(selectedAssets).length != 0) {
                    $.each(Object.keys(selectedAssets), function () {
                        var assetRow = addassettable.find(""#"" + this);
                        assetRow.children().first().find(""input"").prop(""checked"", true);
                        assetRow.addClass(""selectedrow"");
                    });
                }
            },
            ""fnInfoCallback"": function (oSettings, iStart, iEnd, iMax, iTotal) {
                window.itotal = iTotal;
                $(""#ui-dialog-title-DialogLoader"").html(""Add Assets ("" + iTotal + "")"");

                return ""Results: "" + iTotal;
            },
            ""fnInitComplete"": function (oSettings, json) {
                $(""#search_1"").focus();
                var selectedAssetsStr = $(""#selectedAssets"").val();
                var selectedAssets = selectedAssetsStr != """" ? JSON.parse(selectedAssetsStr) : new Object();
                var addassettable = $(""#addassettable"");
                if (Object.keys(selectedAssets).length != 0) {
                    $.each(Object.keys(selectedAssets), function () {
                        var assetRow = addassettable.find(""#"" + this);
                        assetRow.children().first().find(""input"").prop(""checked"", true);
                        assetRow.addClass(""selectedrow"");
                    });
                }
                $(""#tempSelectedAssets"").val(JSON.stringify(selectedAssets));

                var lastChecked;
                $(document).off(""click"", ""#addassettable.selecttable tbody tr"");
                $(document).on(""click"", ""#addassettable.selecttable tbody tr"", function (event) {
                    if ($(this).children("":first"").hasClass(""dataTables_empty"")) return false;
                    var id;
                    var check = !$(this).is("".selectedrow"");
                    var clickedname;
                    var row;

                    id = $(this).attr(""id"");
                    if (check) {
                        $(this).addClass(""selectedrow"");
                        $(this).find('.chksoft').prop('checked', true);
                        if (assetTypesArray.length > 1) {
                            var imgSrc = $(this).find(""td:nth-child(2) img"").attr('src');
                            selectedAssets[id] = imgSrc.substring(imgSrc.lastIndexOf('/')) + '|||||' + $(this).find(""td:nth-child(2)"").text().trim();
                        } else {
                            selectedAssets[id] = $(this).find(""td:nth-child(2)"").text().trim();
                        }
                    }
                    else {
                        $(this).removeClass(""selectedrow"");
                        $(this).find('.chksoft').prop('checked', false);
                        delete selectedAssets[id];
                    }

                    if (event.shiftKey) {
                        var index = $(this).index();
                        if (lastChecked) {
                            var lastCheckedIndex = lastChecked.index();
                            if (index > lastCheckedIndex) {
                                for (var i = lastCheckedIndex; i < index; i++) {
                                    row = $('#addassettable.selecttable tbody tr:nth-child(' + (i + 1) + ')');
                                    id = row.attr(""id"");
                                    if (check) {
                                        row.addClass(""selectedrow"");
                                        row.find('.chksoft').prop('checked', true);
                                        if (assetTypesArray.length > 1) {
                                            var imgSrc = $(this).find(""td:nth-child(2) img"").attr('src');
                                            selectedAssets[id] = imgSrc.substring(imgSrc.lastIndexOf('/')) + '|||||' + row.find(""td:nth-child(2)"").text().trim();
                                        } else {
                                            selectedAssets[id] = row.find(""td:nth-child(2)"").text().trim();
                                        }
                                    }
                                    else {
                                        row.removeClass(""selectedrow"");
                                        row.find('.chksoft').prop('checked', false);
                                        delete selectedAssets[id];
                                    }
                                }
                            } else if (index < lastCheckedIndex) {
                                for (var i = lastCheckedIndex; i > index; i--) {
                                    row = $('#addassettable.selecttable tbody tr:nth-child(' + (i + 1) + ')');
                                    id = row.attr(""id"");
                                    if (check) {
                                        row.addClass(""selectedrow"");
                                        row.find('.chksoft').prop('checked', true);
                                        if (assetTypesArray.length > 1) {
                                            var imgSrc = $(this).find(""td:nth-child(2) img"").attr('src');
                                            selectedAssets[id] = imgSrc.substring(imgSrc.lastIndexOf('/')) + '|||||' + row.find(""td:nth-child(2)"").text().trim();
                                        } else {
                                            selectedAssets[id] = row.find(""td:nth-child(2)"").text().trim();
                                        }
                                    }
                                    else {
                                        row.removeClass(""selectedrow"");
                                        row.find('.chksoft').prop('checked', false);
                                        delete selectedAssets[id];
                                    }
                                }
                            }
                        }
                    }
                    lastChecked = $(this);
                    var assetHidden = $(""#tempSelectedAssets"");
                    assetHidden.val(JSON.stringify(selectedAssets));
                });
            },
            ""aoColumns"": [
                { ""sWidth"": ""20px"" },
                { ""sWidth"": ""300px"" }
            ]
        });
      
        $("".colsearch"").on(""keyup"", function (event) {
            table.fnFilter(this.value);
        });   

        //Allow paste if the data doesn't contain a '<' or a '>'
        $("".colsearch"").on(""paste"", function (event) {
            $(this).parents('.appendDialog').siblings("".ui-dialog-buttonpane"").find('.verror').remove();

            if (event.originalEvent.clipboardData.getData('Text').indexOf('>') >= 0 || event.originalEvent.clipboardData.getData('Text').indexOf('<') >= 0) {
                appendError(this, event);
            }
        }); 

        //Block '<' or a '>'
        $("".colsearch"").on(""keypress"", function (event) {
            $(this).parents('.appendDialog').siblings("".ui-dialog-buttonpane"").find('.verror').remove();
            if (event.key == '>' || event.key == '<') {
                appendError(this, event);
            }
        });

        function appendError(location, event) {
            $(location).parents('.appendDialog').siblings("".ui-dialog-buttonpane"").prepend(
                ""<div style='float: left;' class='verror' data-cy='errormessage'> <span class='rred'>* "" + """);
            // Typed or pasted '<' or '>' in the search box is refused and this message is shown in
            // the dialog's button pane; it is HTML-encoded here because the script inserts it as
            // markup, so its brackets display as text.
            writer.Write(HttpUtility.HtmlEncode("'<' and '>' are not allowed."));
            writer.Write(@""" + ""</span><br/></div>"");
            event.preventDefault();
        }
    </script>
  <style type=""text/css"">
      
      .dataTables_filter {
          display: none;
      }
      
      #DialogLoader {
          padding: 0px;
        
      }
      #addassettable td {
          overflow: hidden;
          white-space: nowrap;
          text-overflow: ellipsis;
      }
      #addassettable {
          table-layout: fixed;
      }
      .alignRight {
          text-align: right;
      }
      
      .focusedElement:focus {
          outline: none;
      }
  </style>
  ");
            // Controls[2] is the plain form created without a render delegate, written just above
            // the asset table.
            container.Controls[2].RenderControl(writer);
            writer.Write(@"
    <div id=""tblassetwrap"" style=""height: 376px; width: 350px;max-width: 350px;"">
        <input type=""hidden"" id=""tempSelectedAssets""/>
        <table id=""addassettable"" class=""selecttable"" style=""width: 100%"">
            <thead>
                <tr>
                    <th class=""focusedElement""></th>
                    <th>Assets</th>
                </tr>
                <tr>
                    <th></th>
                    <th style=""padding-right: 4px""><input type=""text"" id=""search_1"" class=""colsearch"" data-testid=""input-colsearch-search_1"" style=""width: 100%"" /></th>
                </tr>
            </thead>
            <tbody></tbody>
       </table>
    </div>
");
        }

        /// <summary>
        /// Writes the seven hour choices 1, 2, 3, 4, 6, 8 and 12 for the Daily, Weekly and Monthly
        /// Every selects, each on a new line after the given indent; the option value is the hour
        /// count that setDailyIntervals selects when editing.
        /// </summary>
        private void WriteHourOptions(HtmlTextWriter writer, string indent)
        {
            string[][] options =
            {
                new[] { "1", "Hour" },
                new[] { "2", "2 Hours" },
                new[] { "3", "3 Hours" },
                new[] { "4", "4 Hours" },
                new[] { "6", "6 Hours" },
                new[] { "8", "8 Hours" },
                new[] { "12", "12 Hours" }
            };
            foreach (string[] option in options)
            {
                writer.Write("\r\n" + indent + "<option value=\"" + option[0] + "\">" + option[1] + "</option>");
            }
        }

        /// <summary>
        /// Writes the schedule form: name, start time, hidden mode and one section per mode
        /// (IntervalBox, DayBox, WeekBox, MonthBox) that setTypeForm shows through the chosen
        /// option's ref. When editing, the name, mode, interval spinners and selected weekdays come
        /// from CurrentSchedule here, while start time, hour selects and month days are filled in
        /// by the dialog script.
        /// </summary>
        private void RenderScheduleForm(HtmlTextWriter writer, Control container)
        {
            bool editing = Request["action"] == "editSchedule";
            writer.Write(@"
    <table class=""contentTbl"" id=""scheduleDialogTbl"">
        <tr>
            <td>
                Schedule name
            </td>
            <td>
                <input type=""text"" id=""schedulename"" name=""name"" class=""stylish nospecialsigns"" style=""width: 173px"" value=""");
            if (editing)
            {
                // The name goes inside a double-quoted value attribute, so it is
                // attribute-encoded.
                Response.Write(HttpUtility.HtmlAttributeEncode(CurrentSchedule["ScheduleName"].ToString()));
            }
            writer.Write(@""" spellcheck=""false""
                    data-cy=""deployments-scheduleddeployments-addschedule-schedulename""/>
            </td>
        </tr>
        <tr>
            <td>
                Start time
            </td>
            <td>
                <div class=""timepicker"">
                    <input id=""datepicker"" name=""startTime"" style=""width: 173px"" class=""stylish"" data-cy=""deployments-scheduleddeployments-addschedule-starttime""/>
                </div>
            </td>
        </tr>
        <tr>
            <td>
                Execution
            </td>
            <td>
                <input id=""modeHdn"" type=""hidden"" name=""executionMode"" value=""");
            if (editing)
            {
                Response.Write(HttpUtility.HtmlAttributeEncode(CurrentSchedule["ExecutionMode"].ToString()));
            }
            writer.Write(@"""/>
                <select id=""executionDrp"" class=""stylish"" style=""margin: 0px;"" data-cy=""deployments-scheduleddeployments-addschedule-execution"">");
            string[][] modes =
            {
                new[] { "Once", "OnceBox" },
                new[] { "Interval", "IntervalBox" },
                new[] { "Daily", "DayBox" },
                new[] { "Weekly", "WeekBox" },
                new[] { "Monthly", "MonthBox" }
            };
            foreach (string[] mode in modes)
            {
                // Each option's ref names the section to show; when editing the stored mode is
                // marked selected, otherwise the first option, Once, is the browser's default.
                writer.Write("\r\n                    <option value=\"" + mode[0] + "\" ref=\"" + mode[1] + "\" ");
                if (editing && CurrentSchedule["ExecutionMode"].ToString() == mode[0])
                {
                    Response.Write("selected");
                }
                writer.Write(">\r\n                        " + mode[0] + "</option>");
            }
            writer.Write(@"
                </select>
            </td>
        </tr>
        <tr>
            <td colspan=""2"">
                
                <div id=""IntervalBox"" class=""typeSection"">
                    ");
            // The interval spinners show the stored span only for an Interval schedule, split into
            // its Days, Hours and Minutes parts; every other case shows 0. Example: 1 day 2 hours
            // 30 minutes gives 1, 2 and 30.
            double intDays = 0;
            double intHours = 0;
            double intMin = 0;

            if (Request["action"] == "editSchedule")
            {
                Int64 tick = Int64.Parse(CurrentSchedule["Interval"].ToString());

                TimeSpan span = new TimeSpan(tick);
                intDays = span.Days;
                intHours = span.Hours;
                intMin = span.Minutes;
            }
            bool intervalMode = editing && CurrentSchedule["ExecutionMode"].ToString() == "Interval";
            writer.Write(@"
                    <table style=""border-collapse: collapse"">
                        <tr>
                            <td style=""vertical-align: top"">
                                <span style=""vertical-align: top; display: inline-block"">Repeat every </span>
                            </td>
                            <td>
                                <div style=""display: inline-block; margin-left: 35px; background: var(--surface-muted-alt); border-radius: 3px; padding: 10px; border: 1px solid #999999;"">
                                    <table style=""margin-left: -3px"">
                                        <tr>
                                            <td><input id=""Text1"" name=""repeatDays"" class=""spinner"" min=""0"" value=""");
            Response.Write(intervalMode ? intDays : 0);
            writer.Write(@""" />
                                            <span>day(s)</span> </td>
                                        </tr>
                                        <tr>
                                            <td><input id=""Text2"" name=""repeatHours"" class=""spinner"" min=""0"" value=""");
            Response.Write(intervalMode ? intHours : 0);
            writer.Write(@""" />
                                            <span>hour(s)</span> </td>
                                        </tr>
                                        <tr>
                                            <td><input id=""Text3"" name=""repeatMins"" class=""spinner"" min=""0"" value=""");
            Response.Write(intervalMode ? intMin : 0);
            writer.Write(@""" />
                                            <span>minute(s)</span> </td>
                                        </tr>
                                    </table>
                                </div>
                            </td>
                        </tr>
                    </table>
                </div>
                
                <div id=""DayBox"" class=""typeSection"">
                    <table class=""fullWidth"" style=""margin-left: -3px"">
                        <tr>
                            <td style=""width: 120px; padding-right: 30px;"">
                                <div style=""margin: 10px 10px 10px 118px; background: var(--surface-muted-alt); width: 145px; border-radius: 3px;padding: 10px; border: 1px solid #999999;"">
                                    <div>
                                        <div>
                                        <input type=""radio"" id=""DailyOnce"" name=""DayExecuteTimes"" value=""once"" class=""onceRbtn executeTimes dayInterval"" checked/><label for=""DailyOnce"">Once</label>
                                        </div>
                                        <div class=""lijntje"" style=""margin: 5px 0""></div>
                                        <div>
                                        <input type=""radio"" id=""DailyMultiple"" name=""DayExecuteTimes"" value=""multiple"" class=""multiRbtn executeTimes dayInterval"" ref=""DayInterval""/><label for=""DailyMultiple"">Every</label>
                                        <select id=""DailyMultipleSelect"" name=""DayInterval"" class=""stylish"">");
            WriteHourOptions(writer, "                                            ");
            writer.Write(@"
                                        </select>
                                        </div>
                                    </div>
                                </div>
                            </td>
                        </tr>
                    </table>
                </div>
                
                <div id=""WeekBox"" class=""typeSection"">
                    <table class=""fullWidth"" style=""margin-left: -3px"">
                        <tr>
                            <td colspan=""3"">
                                <div style=""background: var(--border-faint); padding: 15px; border-radius: 3px; display: inline-block;"">
                                    <div style=""margin-bottom: 10px; background: var(--surface-muted-alt); width: 297px; border-radius: 3px; padding: 10px; border: 1px solid #999999;"">
                                        <div>
                                            <div>
                                            <input type=""radio"" id=""WeekOnce"" name=""WeekExecuteTimes"" value=""once"" class=""onceRbtn executeTimes weekInterval"" checked/><label for=""WeekOnce"">Once</label>
                                            </div>
                                            <div class=""lijntje"" style=""margin: 5px 0""></div>
                                            <div>
                                            <input type=""radio"" id=""WeekMultiple"" name=""WeekExecuteTimes"" value=""multiple"" class=""multiRbtn executeTimes weekInterval"" ref=""WeekInterval""/><label for=""WeekMultiple"">Every</label>
                                            <select id=""WeekMultipleSelect"" name=""WeekInterval"" class=""stylish"">");
            WriteHourOptions(writer, "                                                ");
            writer.Write(@"
                                            </select>
                                            </div>
                                        </div>
                                    </div>
                                    <input type=""hidden"" id=""weekDaysHdn"" name=""repeatWeekDays"" />
                                    <div id=""weekdayPicker"">
                                        ");
            // The weekday values follow the bitIntToNumbers positions used by WeekIntToString: 1
            // is Sunday and 2 to 7 are Monday to Saturday, listed here Monday first. When editing,
            // days whose bit is set get selectedDay, e.g. WeekDays 3 (bits 1 and 2) marks Sun and
            // Mon.
            List<int> days = new List<int>();
            if (Request["action"] == "editSchedule")
            {
                days = bitIntToNumbers(Int32.Parse(CurrentSchedule["WeekDays"].ToString()));
            }
            int[] dayValues = { 2, 3, 4, 5, 6, 7, 1 };
            string[] dayLabels = { "Mon", "Tue", "Wed", "Thu", "Fri", "Sat", "Sun" };
            for (int i = 0; i < dayValues.Length; i++)
            {
                writer.Write("\r\n                                        <div class=\"day ");
                if (editing && days.Contains(dayValues[i]))
                {
                    Response.Write("selectedDay");
                }
                // The inner div's value attribute is the number getWeekdays reads into
                // #weekDaysHdn when a day is clicked.
                writer.Write("\">\r\n                                            <div class=\"verySmallGeneralMargin centeredText\" value=\"" + dayValues[i] + "\">" + dayLabels[i] + "</div>\r\n                                        </div>");
            }
            writer.Write(@"
                                    </div>
                                </div>
                            </td>
                        </tr>
                    </table>
                </div>

                <div id=""MonthBox"" class=""typeSection"">
                <table class=""fullWidth"" style=""margin-left: -3px"">
                        <tr>
                            <td style=""width: 120px; padding-right: 30px;"">
                                <div style=""background: var(--border-faint); padding: 15px; border-radius: 3px; width: 256px;"">
                                    <div style=""margin: 10px 10px 10px 0; background: var(--surface-muted-alt); width: 232px; border-radius: 3px; padding: 10px; border: 1px solid #999999;"">
                                        <div>
                                            <div>
                                            <input type=""radio"" id=""MonthOnce"" name=""MonthExecuteTimes"" value=""once"" class=""onceRbtn executeTimes monthInterval"" checked/><label for=""MonthOnce"">Once</label>
                                            </div>
                                            <div class=""lijntje"" style=""margin: 5px 0""></div>
                                            <div>
                                            <input type=""radio"" id=""MonthMultiple"" name=""MonthExecuteTimes"" value=""multiple"" class=""multiRbtn executeTimes monthInterval"" ref=""MonthInterval""/><label for=""MonthMultiple"">Every</label>
                                            <select id=""MonthMultipleSelect"" name=""MonthInterval"" class=""stylish"">");
            WriteHourOptions(writer, "                                                ");
            // #daysHdn receives the picked month days from initMonthDayPicker or setCalendarDays;
            // #dayPicker is the element the multi-date picker is built on.
            writer.Write(@"
                                            </select>
                                            </div>
                                        </div>
                                    </div>
                                        <input type=""hidden"" id=""daysHdn"" name=""repeatDays"" />
                                        <div id=""dayPicker"" class=""timepicker"" >
                                            <div id=""dayPickerHeader"">Days</div>
                                        </div>
                                </div>
                            </td>
                        </tr>
                    </table>                    
                </div>
            </td>
        </tr>
    </table>
    ");
        }

        /// <summary>
        /// True when the mode matches the configuration's RunMode when editing, or the
        /// DeploymentRunMode setting for a new configuration, so the radio for that stored or
        /// default value is written checked.
        /// </summary>
        private bool IsRunModeChecked(bool editing, int mode)
        {
            if (editing)
            {
                return int.Parse(CurrentConfig["RunMode"].ToString()) == mode;
            }
            return int.Parse(Settings["DeploymentRunMode"].ToString()) == mode;
        }

        /// <summary>
        /// Writes the configuration form; source names where the dialog was opened from and decides
        /// which parts are controls and which are hidden fields. With no recognised source all
        /// parts show; package, asset, assets, report and group hide the execution plan and fix the
        /// known part in hidden fields; config, from Deploy now, hides the plan, package and assets
        /// and posts the package and config IDs. The Wake on lan, retry and run-mode controls are
        /// always written.
        /// </summary>
        private void RenderConfigForm(HtmlTextWriter writer, Control container)
        {
            bool editing = Request["action"] == "editConfig";
            string source = Request["source"];
            writer.Write(@"

                <table class=""contentTbl"" style=""white-space: nowrap; "">
                        ");
            // The execution plan rows appear only when source is none of the six known values, as
            // with the New deployment configuration link.
            if (source != "package" && source != "asset" && source != "report" && source != "group" && source != "assets" && source != "config")
            {
                writer.Write(@"
                            <tr>
                            <td style=""width:50px;"">Execution plan</td>
                            <td colspan=""3"">
                                <input type=""radio"" name=""executionPlan"" id=""scheduleRbtn"" value=""0"" ");
                // Schedule is checked for a new configuration and for one deployed on a schedule;
                // After scanning is checked only when editing one with DeployAfterScan, and then
                // the schedule list starts disabled.
                if (!editing || !(bool)CurrentConfig["DeployAfterScan"])
                {
                    Response.Write("checked");
                }
                writer.Write(@"/>
                                <span><label for=""scheduleRbtn"">Schedule</label></span>
                                <select id=""scheduleDrp"" name=""schedule"" ref=""scheduleRbtn"" style=""width: 291px;"" class=""stylish"" ");
                if (editing && (bool)CurrentConfig["DeployAfterScan"])
                {
                    Response.Write("disabled");
                }
                writer.Write(@">
                                    ");
                foreach (DataRow schedule in Schedules.Rows)
                {
                    writer.Write(@"  
                                        <option value=""");
                    writer.Write(HttpUtility.HtmlEncode(schedule["ScheduleID"]));
                    writer.Write(@""" ");
                    if (editing && schedule["ScheduleID"].ToString() == CurrentConfig["ScheduleID"].ToString())
                    {
                        Response.Write("selected");
                    }
                    writer.Write(">");
                    writer.Write(HttpUtility.HtmlEncode(schedule["ScheduleName"]));
                    writer.Write(@"</option>
                                    ");
                }
                writer.Write(@" 
                                </select>
                            </td>
                            </tr>
                            <tr>
                                <td></td>
                                <td colspan=""3"">
                                    <input type=""radio"" name=""executionPlan"" id=""afterScanningRbtn"" value=""1"" ");
                if (editing && (bool)CurrentConfig["DeployAfterScan"])
                {
                    Response.Write("checked");
                }
                writer.Write(@" data-cy=""deployments-scheduleddeployments-deploymentconfiguration-executionplan-afterscanning""/>
                                    <span><label for=""afterScanningRbtn"">After scanning</label></span><img class=""info"" src=""");
                writer.Write(LS.General.PathPrefix());
                writer.Write(@"images/unknown16.png"" style=""cursor: help; margin-left:10px;"" title=""The deployment will be executed after scanning the selected assets. This way you are sure the assets are online when deploying since an asset can not be scanned when it's offline.""/>
                                </td>
                            </tr>
                        ");
            }
            else if (source != "config")
            {
                // Sources other than config that skip the plan post visible=true instead.
                writer.Write(@"
                            <input type=""hidden"" name=""visible"" value=""true""/>
                        ");
            }

            // The package list shows unless the package is already known: a package source posts
            // it as a hidden field, and config posts both package and config IDs.
            if (source != "package" && source != "config")
            {
                writer.Write(@"
                        <tr>
                            <td style=""padding-right: 20px; width:50px;"">Package</td>
                            <td colspan=""3"">
                                <select id=""packageDrp"" name=""package"" style=""width: 375px;"" class=""stylish"" data-cy=""deployments-scheduleddeployments-deploymentconfiguration-package"">
                                    ");
                foreach (DataRow package in Packages.Rows)
                {
                    writer.Write(@" 
                                    <option value=""");
                    writer.Write(HttpUtility.HtmlEncode(package["PackageID"]));
                    writer.Write(@"""
                                            ");
                    if (editing && package["PackageID"].ToString() == CurrentConfig["PackageID"].ToString())
                    {
                        Response.Write("selected");
                    }
                    // Packages whose Enabled text is False are shown in grey but stay selectable.
                    if (package["Enabled"].ToString() == "False")
                    {
                        Response.Write(" style='color: grey'");
                    }
                    writer.Write(@"
                                            >
                                        ");
                    writer.Write(HttpUtility.HtmlEncode(package["PackageName"]));
                    writer.Write(@"
                                    </option>
                                    ");
                }
                writer.Write(@" 
                                </select>
                            </td>
                        </tr>
                        ");
            }
            else if (source == "config")
            {
                // The IDs come from the query that executeNow built from the table row.
                writer.Write(@"
                            <input type=""hidden"" name=""package"" value=""");
                writer.Write(HttpUtility.HtmlEncode(Request["packageID"]));
                writer.Write(@"""/>
                            <input type=""hidden"" name=""config"" value=""");
                writer.Write(HttpUtility.HtmlEncode(Request["configID"]));
                writer.Write(@"""/>
                        ");
            }
            else
            {
                writer.Write(@"
                            <input type=""hidden"" name=""package"" value=""");
                writer.Write(HttpUtility.HtmlEncode(Request["packageID"]));
                writer.Write(@"""/>
                        ");
            }

            // The Deploy on radios and their three selectors appear only when the request does not
            // already name the assets.
            if (source != "asset" && source != "report" && source != "group" && source != "assets" && source != "config")
            {
                // Group is always written checked; when editing a report or selection
                // configuration a later radio is also written checked, and the browser keeps the
                // last checked radio of a group.
                writer.Write(@"
                        <tr>
                            <td style=""width:50px; white-space: nowrap"">Deploy on</td>
                            <td><input type=""radio"" id=""assetGroupRbtn"" data-testid=""radio-assetGroupRbtn"" name=""assetType"" ref=""assetGroupDrp"" value=""1"" checked/><label for=""assetGroupRbtn"" style=""margin-right:47px; padding-left: 3px;"">Group</label></td>
                            <td><input type=""radio"" id=""reportRbtn"" data-testid=""radio-reportRbtn"" name=""assetType"" ref=""reportDrp"" value=""0"" ");
                if (editing && int.Parse(CurrentConfig["linkType"].ToString()) == 0)
                {
                    Response.Write("checked");
                }
                writer.Write(@" data-cy=""deployments-scheduleddeployments-deploymentconfiguration-deployon-report""/><label for=""reportRbtn"" style=""margin-right:44px; padding-left: 3px;"">Report</label></td>
                            <td><input type=""radio"" id=""assetsRbtn"" data-testid=""radio-assetsRbtn"" name=""assetType"" ref=""assetsbox"" value=""2"" ");
                if (editing && int.Parse(CurrentConfig["linkType"].ToString()) == 2)
                {
                    Response.Write("checked");
                }
                writer.Write(@" data-cy=""deployments-scheduleddeployments-deploymentconfiguration-deployon-selection""/><label for=""assetsRbtn"" style=""padding-left: 3px;"">Selection</label></td>
                        </tr>
                        <tr>
                            <td style=""width:50px;""></td>
                            <td colspan=""3"">
                                <select id=""assetGroupDrp"" name=""assetGroup"" data-testid=""radio-assetGroupDrp"" style=""width: 375px; display: none;height:24px;margin-bottom:5px;"" class=""assetSelector stylish"">
                                ");
                foreach (DataRow group in AssetGroups.Rows)
                {
                    writer.Write(@"      
                                    <option value=""");
                    writer.Write(HttpUtility.HtmlEncode(group["AssetGroupID"]));
                    writer.Write(@""" ");
                    if (editing && group["AssetGroupID"].ToString() == CurrentConfig["AssetGroupID"].ToString())
                    {
                        Response.Write("selected");
                    }
                    writer.Write(">");
                    writer.Write(HttpUtility.HtmlEncode(group["AssetGroup"]));
                    writer.Write(@"</option>
                                ");
                }
                writer.Write(@" 
                                </select>
                                <select id=""reportDrp"" name=""report"" data-testid=""radio-reportDrp"" style=""width: 375px; display: none; height:24px;margin-bottom:5px;"" class=""assetSelector stylish"">
                                    ");
                // Report options carry the report query as their value, and the edited
                // configuration's Reportquery picks the selected one.
                foreach (DataRow report in Reports.Rows)
                {
                    writer.Write(@"
                                        <option value=""");
                    writer.Write(HttpUtility.HtmlEncode(report["Reportquery"].ToString()));
                    writer.Write(@""" ");
                    if (editing && report["Reportquery"].ToString() == CurrentConfig["Reportquery"].ToString())
                    {
                        Response.Write("selected");
                    }
                    writer.Write(">");
                    writer.Write(HttpUtility.HtmlEncode(report["ReportName"]));
                    writer.Write(@"</option>
                                    ");
                }
                // The hidden selection fields and the chosen-assets table are filled only when
                // editing a selection configuration.
                bool selection = editing && int.Parse(CurrentConfig["LinkType"].ToString()) == 2;
                writer.Write(@"
                                </select>
                                <div class=""assetSelector"" style=""display: none;"" id=""assetsbox"" >
                                    <input type=""hidden"" name=""assets"" id=""selectedAssetIds"" ");
                if (selection)
                {
                    // #selectedAssetIds gets the asset IDs joined by commas with the trailing
                    // comma trimmed, e.g. "12,40".
                    StringBuilder ids = new StringBuilder();
                    foreach (DataRow asset in SelectedAsset.Rows)
                    {
                        ids.Append(asset["AssetID"] + ",");
                    }
                    Response.Write("value=\"" + ids.ToString().TrimEnd(' ', ',') + "\"");
                }
                writer.Write(@" />
                                    <input type=""hidden"" id=""selectedAssets"" ");
                if (selection)
                {
                    // #selectedAssets gets the same assets as a JSON object from "asset_" plus ID
                    // to name, the shape the picker and the Select Assets callback read, e.g.
                    // {"asset_12" : "PC1", "asset_40" : "PC2"}. The last ", " is cut by shortening
                    // the builder by two characters only when there were rows, so no rows give {}.
                    // The value is wrapped in single quotes.
                    StringBuilder json = new StringBuilder();
                    json.Append("{");
                    foreach (DataRow asset in SelectedAsset.Rows)
                    {
                        json.Append("\"asset_" + asset["AssetID"] + "\" : \"" + HttpUtility.HtmlAttributeEncode(asset["AssetName"].ToString()) + "\", ");
                    }
                    if (SelectedAsset.Rows.Count != 0)
                    {
                        json.Length = json.Length - 2;
                    }
                    json.Append("}");
                    Response.Write("value='" + json + "'");
                }
                writer.Write(@" />
                                    <a class=""btn"" id=""addAssetsBtn"" data-testid=""button-addAssetsBtn"" style=""margin-bottom: 5px;""><img class=""icon"" src=""");
                writer.Write(LS.General.PathPrefix());
                writer.Write(@"images/plus.png""/>Select Assets</a>
                                    <div style=""max-height: 109px; overflow:auto; border: 1px solid silver; width: 298px;display: none"" id=""selectedAssetsBox"">
                                        <table class=""oddEvenTable"" style=""width: 100%"" id=""selectedAssetsTbl"">
                                            ");
                if (selection)
                {
                    foreach (DataRow asset in SelectedAsset.Rows)
                    {
                        writer.Write(@"
                                                    <tr ");
                        // A row is classed selected when the filter on its AssetID finds exactly
                        // one row in SelectedAsset.
                        if (SelectedAsset != null && SelectedAsset.Select("AssetID = " + asset["AssetID"]).Count() == 1)
                        {
                            Response.Write("class=\"selected\"");
                        }
                        writer.Write(@">
                                                    <td style=""display:none"">");
                        writer.Write(HttpUtility.HtmlEncode(asset["AssetID"]));
                        writer.Write(@"</td><td style=""width: 16px""><img src=""");
                        writer.Write(LS.General.PathPrefix());
                        writer.Write(@"images/windows16.png"" /></td><td>");
                        writer.Write(HttpUtility.HtmlEncode(asset["assetName"]));
                        writer.Write(@"</td>
                                                    </tr>
                                                ");
                    }
                }
                writer.Write(@"
                                        </table>
                                    </div>
                                </div>
                            </td>
                        </tr>
                        ");
            }
            else if (source != "config")
            {
                // The fixed sources post their assets directly, with the assetType value of the
                // matching Deploy on radio: 2 for selection, 0 for report, 1 for group.
                if (source == "asset" || source == "assets")
                {
                    writer.Write(@"
                                <input type=""hidden"" name=""assets"" value=""");
                    writer.Write(HttpUtility.HtmlEncode(Request[source == "assets" ? "Assets" : "AssetID"]));   // the assets list sends Assets=, the asset page AssetID=
                    writer.Write(@"""/>
                                <input type=""hidden"" name=""assetType"" value=""2""/>
                            ");
                }
                else if (source == "report")
                {
                    writer.Write(@"
                                <input type=""hidden"" name=""report"" value=""");
                    writer.Write(HttpUtility.HtmlEncode(Request["Report"]));
                    writer.Write(@"""/>
                                <input type=""hidden"" name=""assetType"" value=""0""/>
                            ");
                }
                else if (source == "group")
                {
                    writer.Write(@"
                                <input type=""hidden"" name=""assetGroup"" value=""");
                    writer.Write(HttpUtility.HtmlEncode(Request["GroupID"]));
                    writer.Write(@"""/>
                                <input type=""hidden"" name=""assetType"" value=""1""/>
                            ");
                }
            }

            // The Wake on lan checkbox and the boot-time spinner carry ref=scheduleRbtn, so
            // radioButtonSwap disables them when After scanning is chosen.
            writer.Write(@"

                        <tr><td>
                            <label for=""WOLChk"">
                                <span>Wake on lan</span>
                                <img class=""info"" src=""");
            writer.Write(LS.General.PathPrefix());
            writer.Write(@"images/unknown16.png"" style=""cursor: help;"" align=""absbottom"" title=""When 'Wake On Lan' is checked the selected assets will be turned on before deploying.""/>
                            </label></td><td colspan=""3""><input type=""checkbox"" id=""WOLChk"" name=""WakeOnLan"" ref=""scheduleRbtn"" ");
            if (editing && bool.Parse(CurrentConfig["WOL"].ToString()))
            {
                Response.Write("checked");
            }
            writer.Write(@"/></td></tr>
                        <tr>
                            <td style=""padding-top: 15px; white-space: normal"">
                                <span>Estimated boot time per asset</span>
                                <img class=""info"" src=""");
            writer.Write(LS.General.PathPrefix());
            writer.Write(@"images/unknown16.png"" style=""cursor: help;"" align=""absbottom"" title=""This is the estimated time that the selected assets will need to boot. When this time has elapsed the deployment will start.""/></td>
                            <td colspan=""3"">
                                <div id=""estimatedBootTime"">
                                    <input id=""bootTimeSpn"" class=""numeric"" ref=""scheduleRbtn"" max=""30"" min=""0"" name=""WakeOnLanTime"" ");
            // Boot time defaults to 5 minutes and the spinner allows 0 to 30.
            if (editing && CurrentConfig["WOLTime"] != DBNull.Value)
            {
                Response.Write("value='" + CurrentConfig["WOLTime"] + "'");
            }
            else
            {
                Response.Write("value='5'");
            }
            // An existing configuration retries when its RetryDate is not null; that checks Retry
            // during and enables the retry select.
            bool retrying = editing && CurrentConfig["RetryDate"] != DBNull.Value;
            writer.Write(@"/>
                                    <p>&nbsp;minutes</p>
                                </div>
                            </td>
                        </tr>
                        <tr>
                            <td>When computer offline</td>
                            <td colspan=""3"">
                                <input type=""radio"" name=""retry"" value=""0"" id=""dontRetryRbtn"" data-testid=""radio-dontRetryRbtn"" ");
            writer.Write(HttpUtility.HtmlEncode(!retrying ? "checked" : ""));
            writer.Write(@"/>
                                <span><label for=""dontRetryRbtn"">Don't retry</label></span>
                            </td>
                        </tr>
                        <tr>
                            <td></td>
                            <td colspan=""3"">
                                <input type=""radio"" name=""retry"" id=""retryDuringRbtn"" data-testid=""radio-retryDuringRbtn"" value=""1""  ");
            writer.Write(HttpUtility.HtmlEncode(retrying ? "checked" : ""));
            writer.Write(@" data-cy=""deployments-scheduleddeployments-deploymentconfiguration-whencomputeroffline-retryduring""/>
                                <span><label for=""retryDuringRbtn"">Retry during </label></span>
                                <select name=""retryTime"" class=""disabled"" ref=""retryDuringRbtn"" ");
            writer.Write(HttpUtility.HtmlEncode(retrying ? "" : "disabled"));
            writer.Write(">");
            // Option values are hours, so 24 is one day, 48 two days, 72 three days and 168, 7 ×
            // 24, one week.
            string[][] retryOptions =
            {
                new[] { "1", "1 hour" },
                new[] { "3", "3 hours" },
                new[] { "6", "6 hours" },
                new[] { "12", "12 hours" },
                new[] { "24", "1 day" },
                new[] { "48", "2 day" },
                new[] { "72", "3 days" },
                new[] { "168", "1 week" }
            };
            foreach (string[] option in retryOptions)
            {
                writer.Write("\r\n                                    <option value=\"" + option[0] + "\" ");
                writer.Write(HttpUtility.HtmlEncode(editing && CurrentConfig["RetryTime"].ToString() == option[0] ? "selected" : ""));
                writer.Write(">" + option[1] + "</option>");
            }
            writer.Write(@"
                                </select>
                            </td>
                        </tr>
                        <tr class=""runModeRow"">
                            <td><span>Run mode</span>
                                <img class=""info"" src=""");
            writer.Write(LS.General.PathPrefix());
            writer.Write(@"images/unknown16.png"" style=""cursor: help;"" align=""absbottom"" title=""To deploy a package on an asset, the deploying server will need access to the selected asset(s). The server can either schedule the task to be deployed under the Windows system account, with a predefined Windows scanning credential or with the currently logged on user.""/>
                            </td>
                            <td colspan=""3"" id=""runModeTd"">
                                <input type=""radio"" name=""runMode"" id=""runModenr1"" data-testid=""radio-runMode-runModenr1"" value=""1"" 
                                    ");
            // The three run-mode radios post 1, 2 or 3, the values IsRunModeChecked compares with.
            if (IsRunModeChecked(editing, 1))
            {
                Response.Write("checked");
            }
            writer.Write(@"/>
                                <span><label for=""runModenr1"">System account</label></span>
                            </td>
                        </tr>
                        <tr class=""runModeRow"">
                            <td></td>
                            <td colspan=""2"">
                                <input type=""radio"" name=""runMode"" id=""runModenr2"" data-testid=""radio-runMode-runModenr2"" value=""2"" ");
            if (IsRunModeChecked(editing, 2))
            {
                Response.Write("checked");
            }
            writer.Write(@" data-cy=""deployments-scheduleddeployments-deploymentconfiguration-runmode-scanningcredentials""/>
                                <span><label for=""runModenr2"">Scanning credentials</label></span>
                            </td>
                        </tr>
                        <tr class=""runModeRow"">
                            <td></td>
                            <td colspan=""2"">
                                <input type=""radio"" name=""runMode"" id=""runModenr3"" data-testid=""radio-runMode-runModenr3"" value=""3"" ");
            if (IsRunModeChecked(editing, 3))
            {
                Response.Write("checked");
            }
            writer.Write(@"/>
                                <span><label for=""runModenr3"">Currently logged on</label></span>
                            </td>
                        </tr>
                </table>
            ");
        }

        /// <summary>
        /// Writes the schedule-change confirmation: the schedule name, its NextExecution as the
        /// value's default text, and, when Packages has rows, a list of their names, ending with
        /// the question that the Yes and No buttons answer.
        /// </summary>
        private void RenderScheduleConfirmForm(HtmlTextWriter writer, Control container)
        {
            writer.Write("The schedule \"");
            writer.Write(HttpUtility.HtmlEncode(CurrentSchedule["ScheduleName"]));
            writer.Write(@""" will occur next during this moment:
        <p>");
            writer.Write(HttpUtility.HtmlEncode(CurrentSchedule["NextExecution"]));
            writer.Write(@"</p>
        ");
            if (Packages.Rows.Count > 0)
            {
                writer.Write(@"
            <br/><br/>This schedule is used by these enabled deployment packages:
            <ul>
                ");
                foreach (DataRow pac in Packages.Rows)
                {
                    writer.Write(@"
                    <li>");
                    Response.Write(HttpUtility.HtmlEncode(pac["PackageName"]));
                    writer.Write(@"</li>
                ");
                }
                writer.Write(@"
            </ul>
        ");
            }
            writer.Write(@"
        <br/>Are you sure you want to update this schedule?
    ");
        }

        /// <summary>
        /// Writes the warning shown when an edited configuration points at a disabled package; the
        /// name arrives in the packageName query value, already cut of " (Disabled)" and
        /// URI-encoded by the script, and is HTML-encoded here.
        /// </summary>
        private void RenderDisabledPackageForm(HtmlTextWriter writer, Control container)
        {
            writer.Write(@"
        The package '");
            writer.Write(HttpUtility.HtmlEncode(Request["packageName"]));
            writer.Write(@"' is disabled.<br/>
        During the next occurrence of this deployment configuration, nothing will be<br/>
        deployed until you manually enable the package.<br/><br/>
        Do you want to continue updating this deployment configuration with a disabled package?
    ");
        }
    }
}
