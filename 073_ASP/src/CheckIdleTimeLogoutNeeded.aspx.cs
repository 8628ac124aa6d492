/*
 * Answers with a JSON true or false that says whether a custom-authenticated user with no Windows
 * identity has gone longer than the limit since the LastPageLoad time kept in session.
 */
using System;
using System.Web.Profile;
using ASP;

public partial class CheckIdleTimeLogoutNeeded : LS.NoViewStatePage, System.Web.SessionState.IRequiresSessionState, System.Web.SessionState.IReadOnlySessionState
{
    private const int logoutAfterMinutes = 240 * 3 * 6; // 3 days

    protected void Page_Load(object sender, EventArgs e)
    {
        var timeoutOccurred = false;
        var lastPageLoad = Session["LastPageLoad"];

        if (lastPageLoad is DateTime dateTime)
        {                
            var customAuth = (Session["Webuser"] != null && LS.User.Current().CustomAuth);
            var haswindowsauthenticateduser = System.Web.HttpContext.Current.User.Identity.IsAuthenticated;
            // 240 * 3 * 6 is 4320 minutes, so 4321 minutes since LastPageLoad gives true and
            // exactly 4320 gives false.
            timeoutOccurred = customAuth && !haswindowsauthenticateduser && DateTime.UtcNow.Subtract(dateTime).TotalMinutes > logoutAfterMinutes; 
        }
           
        Response.ContentType = "application/json";       
        Response.Write(LS.JSONHelper.ToJSON(timeoutOccurred));
    }

    protected new DefaultProfile Profile
    {
        get { return (DefaultProfile)Context.Profile; }
    }

    protected new global_asax ApplicationInstance
    {
        get { return (global_asax)Context.ApplicationInstance; }
    }
}
