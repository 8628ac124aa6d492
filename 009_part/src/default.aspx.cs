/*
 * On load, runs the Can_Configure_Site role check first, then passes three public tables
 * (Advancedsettings, Pages, Reportpages) by reference to one loader call.
 */
using System;
using System.Data;
using LS;

public class configuration_Dashboard_Default : NoViewStatePage
{
public DataTable Advancedsettings;
public DataTable Pages;
public DataTable Reportpages;
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Can_Configure_Site);
        CF.Dashboard.Load(ref Advancedsettings, ref Pages, ref Reportpages);
    }
}
