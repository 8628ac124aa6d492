using System.Web;

namespace LS.WS
{
    public static class HelpdeskActions2
    {
        /// <summary>The helpdesk pages the user had open (ticket list first), as kept in the session; the ticket list when none.</summary>
        public static string[] GetPrevTabs() =>
            HttpContext.Current.Session?["HelpdeskPrevTabs"] as string[] ?? new[] { "helpdesk/Default.aspx" };
    }
}
