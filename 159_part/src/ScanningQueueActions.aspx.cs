/*
 * Runs a scanning queue action for an operator. With no current user the response is emptied and
 * ended; otherwise the caller must hold OperatorAdvanced, the shared load runs, and an "action" of
 * "clearQueue" clears the queue for the posted server name and numeric type with an empty group.
 */
using System;

using LS;

public partial class Scanning_ScanningQueue_ScanningQueueActions : NoViewStatePage
{

    protected new System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (System.Web.Profile.DefaultProfile)Context.Profile;
        }
    }

    protected new ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)Context.ApplicationInstance;
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (LS.User.Current() == null)
        {
            Response.Clear();
            Response.End();
            return;
        }
        LS.User.Current().CheckRoleRedirect(Enums.Permission.OperatorAdvanced);
        LS.CF.ScanningQueueActions.Load(sender, e);
        if (Request["action"] != null)
        {
            // The match is case-sensitive, and any other action value does nothing beyond the
            // load.
            if (Request["action"].Equals("clearQueue"))
            {
                string serverName = Request["serverName"];
                // int.Parse throws if "type" is missing or not a whole number, for example "abc".
                int type =int.Parse( Request["type"]);
                string group = "";
                LS.CF.ScanningQueueActions.ClearQueue(serverName, type, group);
            }
        }
    }
}
