/*
 * Checks website access and routes non-agents through the agent role redirect. It then stores the
 * user's language as a number string in Lang and hands the request to LS.WS.CalendarActions.Load.
 */
using System;

using System.Data.SqlClient;
using LS.Models.Helpdesk;

public partial class Calendar_CalendarActions : LS.NoViewStatePage
{
	public string Lang;

        protected void Page_Load(object sender, EventArgs e)
        {
            LS.User.Current().CheckUserWebsiteAccess();
            if(!LS.User.Current().IsAgent())  {	
                   LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Agent);
            }
            Lang = "1";
            // Overwrites the "1" above with the numeric value of the user's Lang enum.
            Lang = ((int)LS.User.Current().Lang).ToString();
            LS.WS.CalendarActions.Load( sender, e);
        }
}
