/*
 * Page load runs a permission check for advanced settings, then fills the three public tables.
 */
using System;
using System.Data;

public class configuration_Dashboard_Default : LS.NoViewStatePage
{
    public DataTable Advancedsettings;
    public DataTable Pages;
    public DataTable Reportpages;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.AdvancedSettings);
        // Passed by ref so the loader assigns the fields directly.
        LS.CF.Dashboard.Load(ref Advancedsettings, ref Pages, ref Reportpages);
    }
}
