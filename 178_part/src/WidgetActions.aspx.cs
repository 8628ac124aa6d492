/*
 * Checks the configuration role, then loads the action icons.
 */
using System;
using System.Collections.Generic;

public partial class configuration_Widgets_WidgetActions : LS.NoViewStatePage
{
    public List<string> Icons;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Configuration);
        // Starts empty each request before the loader fills it.
        Icons = new List<string>();
        LS.CF.WidgetActions.Load(ref Icons);
    }
}
