/*
 * Serves the helpdesk calendar page and fills public fields for its markup to read. Page_PreInit
 * runs first. It sends unauthenticated visitors to login unless their session carries a
 * custom-auth web user, and it gives non-tech agents the client master page. Page_Load then checks
 * the requested view and picks a default view from the user's setting. It redirects non-agents,
 * loads the event types and the helpdesk settings row, and resolves one event from the query
 * string, first by reminder (reid) and then by event id (eid).
 */
using System;

using System.Data;
using System.Data.SqlClient;
using System.Web;
using LS.Models.Helpdesk;
using System.Collections.Generic;
using System.Linq;

public partial class calendar_calendar : LS.NoViewStatePage
{
    /// <summary>
    /// The request's "view" value must match one of these names, ignoring case, or Page_Load
    /// throws.
    /// </summary>
    public static readonly List<string> AcceptedViews = new List<string> { "agendaDay", "agendaWeek", "month", "list" };
    public Dictionary<int, LS.Models.Helpdesk.EventType> eventtypes;
    public bool websiteaccess;
    public DataRow hdlook;
    public EventNotification currentReminder;
    public LS.Models.Helpdesk.Event currentEvent;
    /// <summary>
    /// Stays "agendaWeek" when the user's CalendarView is anything other than 1, 3 or 4.
    /// </summary>
    public string defview = "agendaWeek";
    public string SelectedView = "agendaWeek";
    public bool hasdemotickets;
    /// <summary>
    /// Set when the requested event exists but is flagged Deleted; currentReminder and currentEvent
    /// then stay null.
    /// </summary>
    public bool deletedEvent;

    protected void Page_PreInit(object sender, EventArgs e)
    {
        HttpContext context = HttpContext.Current;
        if (!HttpContext.Current.User.Identity.IsAuthenticated)
        {
            // An unauthenticated request gets through only with a "Webuser" session entry and a
            // custom-auth user.
            if (context.Session["Webuser"] == null || !LS.User.Current().CustomAuth)
            {
                LS.General.RedirectToLogin();
            }
        }

        LS.User.Current().CheckUserWebsiteAccess();

        // The master page has to be switched here, because ASP.NET only allows setting it during
        // PreInit.
        if (!LS.User.Current().IsInRole(LS.Enums.Permission.TechAgent))
        {
            ((System.Web.UI.Page)HttpContext.Current.Handler).Master.MasterPageFile = LS.General.PathPrefix() + "helpdesk/Client.master";
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        int eventid;
        LS.User.Current().CheckUserWebsiteAccess();
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Agent);


        HttpContext con = HttpContext.Current;



        SelectedView = Request["view"];
        // A missing or empty view skips the check, so SelectedView is null or empty; for example,
        // "MONTH" passes and "year" throws.
        if (!string.IsNullOrEmpty(SelectedView) && !AcceptedViews.Any(x => string.Equals(x, SelectedView, StringComparison.InvariantCultureIgnoreCase)))
        {
            throw new LS.Exceptions.CustomException("invalid view given for calendar!", "");
        }


        // For example, CalendarView 3 gives "month".
        switch (LS.User.Current().CalendarView)
        {
            case 1:
                defview = "agendaDay";
                break;
            case 3:
                defview = "month";
                break;
            case 4:
                defview = "list";
                break;
        }

        if (!LS.User.Current().IsAgent())
        {
            Response.Redirect(LS.General.PathPrefix() + "helpdesk/Default.aspx");
        }

        eventtypes = LS.Controllers.Helpdesk.EventTypeController.GetClonedCachedEventTypes().OrderBy(key => key.Value.Name).ToDictionary(key => key.Key, key => key.Value);

        // bool.Parse needs customheader to read "True" or "False", or it throws.
        hdlook = ((DataTable)con.Application["hdlook"]).Rows[0];

        // True for tech agents, and for everyone when customheader is false.
        websiteaccess = LS.User.Current().IsInRole(LS.Enums.Permission.TechAgent) || !bool.Parse(hdlook["customheader"].ToString());




        // A missing or non-numeric reid leaves eventid at 0, which hands over to the eid lookup
        // below.
        int.TryParse(con.Request["reid"], out eventid);

        if (eventid != 0)
        {
            var evt = LS.Controllers.Helpdesk.EventController.GetCachedEvent(eventid);
            // Only a reminder in the user's own cache for this event sets a field; without one,
            // nothing is set.
            var reminder = LS.User.Current().Cache.EventReminders.FirstOrDefault(r => r.Event.EventID == eventid);
            if (reminder != null)
            {
                if (evt.Deleted)
                {
                    deletedEvent = true;
                }
                else
                {
                    currentReminder = reminder;
                }
            }
        }

        if (eventid == 0)
        {
            int.TryParse(con.Request["eid"], out eventid);
            if (eventid != 0)
            {
                var eve = LS.Controllers.Helpdesk.EventController.GetCachedEvent(eventid);
                if (eve != null)
                {
                    if (eve.Deleted)
                    {
                        deletedEvent = true;
                    }
                    else
                    {
                        currentEvent = eve;
                    }
                }
            }

        }

        // The && short-circuits, so the query runs only for users holding both TechAgent and
        // Helpdesk, and the result is true when any user name contains "(DEMO)".
        hasdemotickets = LS.User.Current().IsInRole(LS.Enums.Permission.TechAgent) && LS.User.Current().IsInRole(LS.Enums.Permission.Helpdesk)
            && LS.DB.ExecuteDataset(
                    "SELECT userid FROM htblusers WHERE name LIKE '%(DEMO)%'").Rows.Count > 0;
    }
}
