// Calendar/CalendarActions.aspx (068 ASP.calendar_calendaractions_aspx): the form its generated class assigns, whose designer file is lost.
public partial class Calendar_CalendarActions
{
    protected global::System.Web.UI.HtmlControls.HtmlForm frmScheduleEvent;
}
