/*
 * Checks the dashboard permission, then runs the shared ExportActions Load routine.
 */
using System;
using static LS.CF.ExportActions;

public partial class export : LS.NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Dashboard.Show);
        Load();
    }
}
